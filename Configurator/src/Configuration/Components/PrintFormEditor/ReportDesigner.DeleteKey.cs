/*
 * Deletes the current selection in the report designer, choosing the work by selMode: single or
 * multiple cells, whole rows, whole columns or the whole form. Each branch calls SafeBuffer once
 * with no arguments, then passes each row, column or cell object to SafeBuffer before it changes
 * or drops it. Rows live in pRowHead, each with its cells in rowCellsHead, and columns live in
 * pColHead. An entry is removed by shifting later entries down with CopyFrom and shrinking the
 * array, and an array left empty becomes null. The screen area touched is gathered in R and
 * repainted through DrawFullScreen at the end.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace Configurator.Configuration.Components.PrintFormEditor
{
	public partial class ReportDesigner : System.Windows.Forms.UserControl
	{
		private void OnDelKey()
		{
			// R collects every screen area that must be repainted; it starts empty and each branch
			// adds the areas it changes.
			Region R=new Region();
			R.MakeEmpty();
			Rectangle tmpRect;
			Graphics g;

			if((selMode==SelectionMode.Cell)||(selMode==SelectionMode.Cells))
			{
				Point p=Point.Empty,pEmpt=new Point(-1,-1),pCell;
				int iCol=0,iRow=0;bool bDone=false;
				SafeBuffer();
				if(selMode==SelectionMode.Cell)
				{	SCellProp CP=SCellProp.GetCellProp(pRowHead,selectedBlocks[0,0]);
					// A single selected cell that is merged (iCol2 above zero) has its selection
					// widened to the merge's far corner and its header strips added to the repaint
					// area, and its merge entry is removed from combiCells.
					if((CP!=null)&&(CP.iCol2>0))
					{
						selectedBlocks[0,1].X=CP.iCol2;
						selectedBlocks[0,1].Y=CP.iRow2;
						Rectangle tmpRect2=GetSelectionRectangle(
							selectedBlocks[0,0],selectedBlocks[0,1]);
						R.Union(new Rectangle(tmpRect2.Left,defYOffset,
							tmpRect2.Width,defYOffset+defColHeaderHeight));
						R.Union(new Rectangle(defXOffset,tmpRect2.Top,
							defXOffset+defRowHeaderWidth,tmpRect2.Height));
						combiCells.DelCombiCell(new Point(CP.iCol,CP.iRow));

					}
				}
				// selectedBlocks holds a start and an end corner per block, so Length/2 is the
				// block count. Each block's rectangle is grown by 3 pixels on every side so its
				// frame lines are repainted too.
				for(int i=0;i<(selectedBlocks.Length/2);i++)
				{
					tmpRect=GetSelectionRectangle(selectedBlocks[i,0],selectedBlocks[i,1]);
					R.Union(new Rectangle(tmpRect.X-3,tmpRect.Y-3,tmpRect.Width+6,tmpRect.Height+6));
					// iCol is the block's rightmost column, and iRow, despite its name, walks
					// columns starting from the block's leftmost one.
					iCol=Math.Max(selectedBlocks[i,0].X,selectedBlocks[i,1].X);
					for(int j=Math.Min(selectedBlocks[i,0].Y,selectedBlocks[i,1].Y);
						j<=Math.Max(selectedBlocks[i,0].Y,selectedBlocks[i,1].Y); j++)
					{
						iRow=Math.Min(selectedBlocks[i,0].X,selectedBlocks[i,1].X);
						bDone=false;p=new Point(-1,-1);
						// Column positions along row j are scanned until the first existing cell
						// is found, and then p stays fixed. After each removal the next cell
						// shifts into p.Y, so the same slot is checked again. For example, with
						// cells at columns 2, 3 and 7 and a block from 1 to 4, column 1 is
						// skipped, 2 and 3 are removed, and the cell at 7 ends the loop.
						while(!bDone)
						{
							if(p==pEmpt)
								p=SCellProp.GetCellInd(pRowHead,new Point(iRow,j));
							if(p==pEmpt)
							{
								if(iRow<iCol)
									iRow++;
								else
									bDone=true;
							}
							else
							{ try
								{pRowHead[p.X].rowCellsHead[p.Y].iCol=
									pRowHead[p.X].rowCellsHead[p.Y].iCol;
								}
							catch
								{bDone=true;continue;}
								// The self-assignment in the try above only probes p.Y. Once
								// removals shrink the row past that slot or set it to null, the
								// exception ends the scan.
								if(pRowHead[p.X].rowCellsHead[p.Y].iCol<=iCol)
								{
									// Before the cell goes, each of its four neighbours loses the
									// frame side that faced it: the left one bFrame[3], the right
									// one bFrame[2], the one above bFrame[1] and the one below
									// bFrame[0].
									pCell=SCellProp.GetCellInd(pRowHead,new Point(
										pRowHead[p.X].rowCellsHead[p.Y].iCol-1,
										pRowHead[p.X].index));
									if(pCell!=pEmpt)
									{SafeBuffer(pRowHead[pCell.X].rowCellsHead[pCell.Y],
										 SafeType.Cell);
										pRowHead[pCell.X].rowCellsHead[pCell.Y].bFrame[3]=0;}

									pCell=SCellProp.GetCellInd(pRowHead,new Point(
										pRowHead[p.X].rowCellsHead[p.Y].iCol+1,
										pRowHead[p.X].index));
									if(pCell!=pEmpt)
									{SafeBuffer(pRowHead[pCell.X].rowCellsHead[pCell.Y],
										 SafeType.Cell);
										pRowHead[pCell.X].rowCellsHead[pCell.Y].bFrame[2]=0;}

									pCell=SCellProp.GetCellInd(pRowHead,new Point(
										pRowHead[p.X].rowCellsHead[p.Y].iCol,
										pRowHead[p.X].index-1));
									if(pCell!=pEmpt)
									{SafeBuffer(pRowHead[pCell.X].rowCellsHead[pCell.Y],
										 SafeType.Cell);
										pRowHead[pCell.X].rowCellsHead[pCell.Y].bFrame[1]=0;}

									pCell=SCellProp.GetCellInd(pRowHead,new Point(
										pRowHead[p.X].rowCellsHead[p.Y].iCol,
										pRowHead[p.X].index+1));
									if(pCell!=pEmpt)
									{SafeBuffer(pRowHead[pCell.X].rowCellsHead[pCell.Y],
										 SafeType.Cell);
										pRowHead[pCell.X].rowCellsHead[pCell.Y].bFrame[0]=0;}

									SafeBuffer(pRowHead[p.X].rowCellsHead[p.Y],SafeType.Cell);
									// Any merge anchored at this cell is dropped, then the later
									// cells are shifted left over it and the array shrinks by one.
									combiCells.DelCombiCell(new Point(
										pRowHead[p.X].rowCellsHead[p.Y].iCol,
										pRowHead[p.X].index));
									for(int k=p.Y;k<pRowHead[p.X].rowCellsHead.Length-1;k++)
										pRowHead[p.X].rowCellsHead[k].CopyFrom(
											pRowHead[p.X].rowCellsHead[k+1]);
									Array.Resize(ref pRowHead[p.X].rowCellsHead,
												 pRowHead[p.X].rowCellsHead.Length-1);
									if(pRowHead[p.X].rowCellsHead.Length==0)
										pRowHead[p.X].rowCellsHead=null;
								}
								else
									bDone=true;
							}
						}
					}
				}
				// endForm becomes the last row's index and the largest column found among the last
				// cells of the rows, treating each row's last cell as its rightmost.
				if(pRowHead!=null)
				{
					endForm.Y=pRowHead[pRowHead.Length-1].index;
					endForm.X=0;
					for(int i=0;i<pRowHead.Length;i++)
						if((pRowHead[i].rowCellsHead!=null)&&(
							pRowHead[i].rowCellsHead[
								pRowHead[i].rowCellsHead.Length-1].iCol>endForm.X))
							endForm.X=pRowHead[i].rowCellsHead[
								pRowHead[i].rowCellsHead.Length-1].iCol;
				}
			}
			else if(selMode==SelectionMode.Row)
			{
				if((pRowHead!=null)&&(iSelRow!=null))
				{
					// Matched indices are struck off a copy, so iSelRow itself stays unchanged.
					// iFrst and iLast bound the scan: rows below the span are skipped, and the
					// loop stops at the first row past it.
					int	[]	iSelRowTmp=(int[])iSelRow.Clone();
					int		iFrst=int.MaxValue,iLast=0;
					SafeBuffer();
					for(int i=0;i<iSelRowTmp.Length;i++)
					{
						if(iSelRowTmp[i]<iFrst)
							iFrst=iSelRowTmp[i];
						if(iSelRowTmp[i]>iLast)
							iLast=iSelRowTmp[i];
					}
					for(int i=0;i<pRowHead.Length;i++)
					{
						if(pRowHead[i].index<iFrst)
							continue;
						if(pRowHead[i].index>iLast)
							break;
						int j; for(j=0;j<iSelRowTmp.Length;j++)
							if(iSelRowTmp[j]==pRowHead[i].index)
							{
								// The repaint strip starts at iStCol and spans
								// iCurColWidth.Length/2 columns.
								tmpRect=GetSelectionRectangle(new Point(iStCol,iSelRowTmp[j]),
									new Point(iStCol+(iCurColWidth.Length/2)-1,iSelRowTmp[j]));
								R.Union(tmpRect); break;
							}
						if(j==iSelRowTmp.Length)
							continue;
						if(pRowHead[i].rowCellsHead!=null)
							for(int k=0;k<pRowHead[i].rowCellsHead.Length;k++)
								SafeBuffer(pRowHead[i].rowCellsHead[k],SafeType.Cell);
						SafeBuffer(pRowHead[i],SafeType.RowProp);
						// Removing row i shifts later rows down into slot i, so i-- makes the next
						// pass look at the same slot. The remaining rows keep their index values.
						for(int k=i;k<pRowHead.Length-1;k++)
							pRowHead[k].CopyFrom(pRowHead[k+1]);
						Array.Resize(ref pRowHead,pRowHead.Length-1);
						for(int k=j;k<iSelRowTmp.Length-1;k++)
							iSelRowTmp[k]=iSelRowTmp[k+1];
						Array.Resize(ref iSelRowTmp,iSelRowTmp.Length-1);
						if(iSelRowTmp.Length==0) iSelRowTmp=null;
						i--;
					}
					if(pRowHead.Length==0)
						pRowHead=null;
				}
			}
			else if(selMode==SelectionMode.Column)
			{
				if(iSelCol!=null)
				{
					// Repaint rectangles for all selected columns are gathered first. Each spans
					// iCurRowHeight.Length/2 rows from iStRow.
					int [] iSelColTmp=(int[])iSelCol.Clone();
					int iFrs=int.MaxValue,iLst=0;
					for(int i=0;i<iSelColTmp.Length;i++)
					{	if(iSelColTmp[i]<iFrs)
							iFrs=iSelColTmp[i];
						if(iSelColTmp[i]>iLst)
							iLst=iSelColTmp[i];
						tmpRect=GetSelectionRectangle(new Point(iSelColTmp[i],iStRow),
							new Point(iSelColTmp[i],iStRow+(iCurRowHeight.Length/2)-1));
						R.Union(tmpRect);
					}
					SafeBuffer();
					if(pColHead!=null)
					{
						for(int i=0;i<pColHead.Length;i++)
						{
							if(pColHead[i].index<iFrs)
								continue;
							if(pColHead[i].index>iLst)
								break;
							int j; for(j=0;j<iSelColTmp.Length;j++)
								if(iSelColTmp[j]==pColHead[i].index)
									break;
							if(j==iSelColTmp.Length)
								continue;
							SafeBuffer(pColHead[i],SafeType.ColProp);
							// As with rows, later columns shift into slot i and i-- re-examines
							// it.
							for(int k=i;k<pColHead.Length-1;k++)
								pColHead[k].CopyFrom(pColHead[k+1]);
							Array.Resize(ref pColHead,pColHead.Length-1);
							for(int k=j;k<iSelColTmp.Length-1;k++)
								iSelColTmp[k]=iSelColTmp[k+1];
							Array.Resize(ref iSelColTmp,iSelColTmp.Length-1);
							if(iSelColTmp.Length==0) iSelColTmp=null;
							i--;
						}
						if(pColHead.Length==0)
							pColHead=null;
					}
					// Cells in any selected column are removed from every row. The original
					// iSelCol is used here because the copy has been emptied. After a removal, j--
					// and break restart the check at the slot the next cell moved into.
					if(pRowHead!=null)
						for(int i=0;i<pRowHead.Length;i++)
							if(pRowHead[i].rowCellsHead!=null)
							{
								for(int j=0;j<pRowHead[i].rowCellsHead.Length;j++)
									for(int k=0;k<iSelCol.Length;k++)
										if(iSelCol[k]==pRowHead[i].rowCellsHead[j].iCol)
										{
											SafeBuffer(pRowHead[i].rowCellsHead[j],SafeType.Cell);
											for(int l=j;l<pRowHead[i].rowCellsHead.Length-1;l++)
												pRowHead[i].rowCellsHead[l].CopyFrom(
													pRowHead[i].rowCellsHead[l+1]);
											Array.Resize(ref pRowHead[i].rowCellsHead,
														 pRowHead[i].rowCellsHead.Length-1);
											j--;
											break;
										}
								if(pRowHead[i].rowCellsHead.Length==0)
									pRowHead[i].rowCellsHead=null;
							}
				}
			}
			else if(selMode==SelectionMode.Form)
			{
				SafeBuffer();
				if(pColHead!=null)
				for(int i=0;i<pColHead.Length;i++)
					SafeBuffer(pColHead[i],SafeType.ColProp);
				if(pRowHead!=null)
					for(int i=0;i<pRowHead.Length;i++)
					{
						SafeBuffer(pRowHead[i],SafeType.RowProp);
						if(pRowHead[i].rowCellsHead!=null)
							for(int j=0;j<pRowHead[i].rowCellsHead.Length;j++)
								SafeBuffer(pRowHead[i].rowCellsHead[j],SafeType.Cell);
					}
				// With every row and column dropped, the repaint region is made infinite so
				// everything is redrawn.
				pColHead=null;pRowHead=null;R.MakeInfinite();
			}

			// The graphics object is created only for this repaint and is disposed right after it.
			g=this.CreateGraphics();
			DrawFullScreen(g,R,false);
			g.Dispose();
		}
	}
}
