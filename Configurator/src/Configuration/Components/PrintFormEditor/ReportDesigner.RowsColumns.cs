/*
 * Implements the row and column editing commands of a grid report designer: deleting, renaming,
 * resizing, colouring, clearing colour and grouping rows or columns into named sections. All
 * handlers read the shared selection state: selMode and the index arrays iSelRow and iSelCol,
 * whose element 0 the code treats as the highest index and whose last element as the lowest. Row
 * and column properties are held in pRowHead and pColHead, sparse lists kept in ascending index
 * order, where a missing index means defRowHeight or defColWidth. Sections are inclusive ranges in
 * RowSect and ColSect, and defXOffset and defYOffset size the strips that show their names. The
 * delete and colour handlers pass each record to SafeBuffer before changing it, and a successful
 * edit ends with a repaint through DrawFullScreen.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;

namespace Configurator.Configuration.Components.PrintFormEditor {
	public partial class ReportDesigner : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Removes the selected contiguous block of rows or columns and renumbers everything after
		/// it. The block's property entries are dropped, along with a row's cells. Later entries
		/// and sections shift back by the block size, and sections are cut, shrunk or removed to
		/// match.
		/// </summary>
		private void OnDelete(object sender, System.EventArgs e)
		{
			if(selMode == SelectionMode.Row) 
			{
				// The selection is checked to be contiguous below, so this count also equals the
				// span from lowest to highest index.
				int iSelCnt = iSelRow.Length;

				// A selection with gaps makes the handler return silently, before SafeBuffer and
				// without a repaint.
				for(int i = 1; i < iSelRow.Length; i ++) 
				{
					if(Math.Abs(iSelRow[i] - iSelRow[i - 1]) != 1) return;
				}

				SafeBuffer();

				if(pRowHead != null)
				{
					for(int i=0; i < pRowHead.Length; i ++)
					{
						// Entries past the block move back by the block size. For example,
						// deleting rows 4..6 (count 3) turns row 9 into row 6.
						if(pRowHead[i].index > iSelRow[0])
						{
							SafeBuffer(pRowHead[i], SafeType.RowProp);
							pRowHead[i].index -= iSelCnt;
						}
						else if(pRowHead[i].index >= iSelRow[iSelRow.Length - 1] && pRowHead[i].index <= iSelRow[0])
						{
							if(pRowHead[i].rowCellsHead!=null) 
							{
								for(int j=0; j < pRowHead[i].rowCellsHead.Length; j ++)
								{
									SafeBuffer(pRowHead[i].rowCellsHead[j], SafeType.Cell);
								}
							}

							SafeBuffer(pRowHead[i], SafeType.RowProp);

							// Removal copies each later entry down one slot and trims the array.
							// The i-- revisits the slot that now holds the next entry, which may
							// itself be in the block or need shifting.
							for(int j=i; j < pRowHead.Length - 1; j ++)
							{
								pRowHead[j].CopyFrom(pRowHead[j + 1]);
							}

							Array.Resize(ref pRowHead, pRowHead.Length - 1);


							// An empty list becomes null, which the rest of the code uses to mean
							// that no entries exist.
							if(pRowHead.Length == 0) 
							{
								pRowHead = null;
								break;
							}
							
							i --;
						}
					}
				}

				if(RowSect != null) 
				{
					for(int i = 0; i < RowSect.Length; i ++)
					{
						// The block lies strictly inside the section, so only the end moves. For
						// example, section 2..10 with rows 4..6 deleted becomes 2..7.
						if(iSelRow[iSelRow.Length - 1] > RowSect[i].iStPos &&
							iSelRow[iSelRow.Length - 1] < RowSect[i].iEdPos &&
							iSelRow[0] > RowSect[i].iStPos &&
							iSelRow[0] < RowSect[i].iEdPos)
						{
							RowSect[i].iEdPos -= iSelCnt;
							continue;
						}

						// The block lies wholly before the section, so both ends shift back by the
						// count.
						if(iSelRow[iSelRow.Length - 1] < RowSect[i].iStPos &&
							iSelRow[0] < RowSect[i].iStPos) 
						{
							RowSect[i].iStPos -= iSelCnt;
							RowSect[i].iEdPos -= iSelCnt;
							continue;
						}

						// The block covers the section start but ends inside it. For example,
						// section 5..10 with rows 3..6 deleted (count 4) gives start 7-4 = 3 and
						// end 10-4 = 6, so the surviving rows 7..10 become 3..6.
						if(iSelRow[iSelRow.Length - 1] <= RowSect[i].iStPos &&
							iSelRow[0] < RowSect[i].iEdPos) 
						{
							RowSect[i].iStPos = iSelRow[0] + 1;
							RowSect[i].iStPos -= iSelCnt;
							RowSect[i].iEdPos -= iSelCnt;
							continue;
						}

						// The block starts after the section start and reaches to or past its end,
						// so the end is cut to the row before the block. For example, section
						// 5..10 with rows 8..12 deleted becomes 5..7.
						if(iSelRow[0] >= RowSect[i].iEdPos &&
							iSelRow[iSelRow.Length - 1] > RowSect[i].iStPos) 
						{
							RowSect[i].iEdPos = iSelRow[iSelRow.Length - 1] - 1;
							continue;
						}

						// The block covers the whole section, so the section is removed the same
						// way as a row entry. Removing the last one also sets defXOffset to 0, the
						// width OnRename repaints for row section names.
						if(iSelRow[iSelRow.Length - 1] <= RowSect[i].iStPos &&
							iSelRow[0] >= RowSect[i].iEdPos) 
						{
							for(int j=i; j < RowSect.Length - 1; j ++)
							{
								RowSect[j].CopyFrom(RowSect[j + 1]);
							}

							Array.Resize(ref RowSect, RowSect.Length - 1);

							if(RowSect.Length == 0) 
							{
								RowSect = null;
								defXOffset = 0;
								break;
							}

							i --;
						}
					}
				}
			}
			else if(selMode == SelectionMode.Column)
			{
				// This mirrors the row branch. Column entries carry no cells, because cells live
				// in each row's rowCellsHead keyed by iCol.
				int iSelCnt = iSelCol.Length;

				for(int i = 1; i < iSelCol.Length; i ++) 
				{
					if(Math.Abs(iSelCol[i] - iSelCol[i - 1]) != 1) return;
				}

				SafeBuffer();

				if(pColHead != null)
				{
					for(int i=0; i < pColHead.Length; i ++)
					{
						if(pColHead[i].index > iSelCol[0])
						{
							SafeBuffer(pColHead[i], SafeType.ColProp);

							pColHead[i].index -= iSelCnt;
							continue;
						}

						if(pColHead[i].index >= iSelCol[iSelCol.Length - 1] && pColHead[i].index <= iSelCol[0])
						{
							SafeBuffer(pColHead[i], SafeType.ColProp);

							for(int j=i; j < pColHead.Length - 1; j ++)
							{
								pColHead[j].CopyFrom(pColHead[j + 1]);
							}

							Array.Resize(ref pColHead, pColHead.Length - 1);
							if(pColHead.Length == 0) 
							{
								pColHead = null;
								break;
							}
							
							i --;
						}
					}
				}


				// Every row's cells are scanned. Cells in the deleted columns are removed, and
				// cells to their right have iCol reduced by the count.
				if(pRowHead != null) 
				{
					for(int i=0; i < pRowHead.Length; i++)
					{
						if(pRowHead[i].rowCellsHead != null)
						{
							for(int j=0; j < pRowHead[i].rowCellsHead.Length; j ++)
							{
								if(pRowHead[i].rowCellsHead[j].iCol >= iSelCol[iSelCol.Length - 1] && pRowHead[i].rowCellsHead[j].iCol <= iSelCol[0])
								{
									SafeBuffer(pRowHead[i].rowCellsHead[j], SafeType.Cell);

									for(int k=j; k < pRowHead[i].rowCellsHead.Length - 1; k++)
									{
										pRowHead[i].rowCellsHead[k].CopyFrom(pRowHead[i].rowCellsHead[k + 1]);
									}

									Array.Resize(ref pRowHead[i].rowCellsHead, pRowHead[i].rowCellsHead.Length - 1);

									if(pRowHead[i].rowCellsHead.Length == 0) 
									{
										pRowHead[i].rowCellsHead = null;
										// This break only ends the scan of this row's cells; the
										// outer loop goes on to the next row.
										break;
									}

									j --;
								}
								else if(pRowHead[i].rowCellsHead[j].iCol > iSelCol[0])
								{
									SafeBuffer(pRowHead[i].rowCellsHead[j], SafeType.Cell);
									pRowHead[i].rowCellsHead[j].iCol -= iSelCnt;
								}
							}
						}
					}
				}

				// Column sections use the same five cases as row sections, with defYOffset reset
				// when the last one goes.
				if(ColSect != null) 
				{
					for(int i = 0; i < ColSect.Length; i ++)
					{
						if(iSelCol[iSelCol.Length - 1] > ColSect[i].iStPos &&
							iSelCol[iSelCol.Length - 1] < ColSect[i].iEdPos &&
							iSelCol[0] > ColSect[i].iStPos &&
							iSelCol[0] < ColSect[i].iEdPos)
						{
							ColSect[i].iEdPos -= iSelCnt;
							continue;
						}

						if(iSelCol[iSelCol.Length - 1] < ColSect[i].iStPos &&
							iSelCol[0] < ColSect[i].iStPos) 
						{
							ColSect[i].iStPos -= iSelCnt;
							ColSect[i].iEdPos -= iSelCnt;
							continue;
						}

						if(iSelCol[iSelCol.Length - 1] <= ColSect[i].iStPos &&
							iSelCol[0] < ColSect[i].iEdPos) 
						{
							ColSect[i].iStPos = iSelCol[0] + 1;
							ColSect[i].iStPos -= iSelCnt;
							ColSect[i].iEdPos -= iSelCnt;
							continue;
						}

						if(iSelCol[0] >= ColSect[i].iEdPos &&
							iSelCol[iSelCol.Length - 1] > ColSect[i].iStPos) 
						{
							ColSect[i].iEdPos = iSelCol[iSelCol.Length - 1] - 1;
							continue;
						}

						if(iSelCol[iSelCol.Length - 1] <= ColSect[i].iStPos &&
							iSelCol[0] >= ColSect[i].iEdPos) 
						{
							for(int j=i; j < ColSect.Length - 1; j ++)
							{
								ColSect[j].CopyFrom(ColSect[j + 1]);
							}

							Array.Resize(ref ColSect, ColSect.Length - 1);

							if(ColSect.Length == 0) 
							{
								ColSect = null;
								defYOffset = 0;
								break;
							}

							i --;

						}
					}
				}
			}
			else 
			{
				// This is reached for any mode other than row or column, and the full repaint
				// below still runs.
				MessageBox.Show("No rows or columns were selected\nfor deletting.", "Error",MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

			// The whole visible clip is repainted, because indices after the block have shifted.
			Graphics gr = this.CreateGraphics();
			DrawFullScreen(gr, gr.Clip, false);
			gr.Dispose();
		}

		/// <summary>
		/// Renames the section that starts at the lowest selected index, using SectNameDlg, which
		/// also receives both section lists.
		/// </summary>
		private void OnRename(object sender, System.EventArgs e)
		{
			if(selMode == SelectionMode.Row)			//if mode == row
			{
				if(RowSect == null) return;

				for(int i = 1; i < iSelRow.Length; i ++)
				{
					if(Math.Abs(iSelRow[i] - iSelRow[i - 1]) != 1) return;
				}

				for(int i = 0; i < RowSect.Length; i ++)
				{
					// A match needs the section start to equal the lowest selected index exactly.
					// For section 3..8, selecting 3..5 renames it but selecting 4..8 does nothing.
					if(RowSect[i].iStPos == iSelRow[iSelRow.Length - 1])
					{
						SectNameDlg dlg = new SectNameDlg(RowSect[i].sName, RowSect, ColSect);		//show rename dialog

						if(dlg.ShowDialog() == DialogResult.OK)
						{
							RowSect[i].sName = dlg.GetText();
						}

						Graphics gr = this.CreateGraphics();
						// Only the left strip of width defXOffset is repainted, where row section
						// names are drawn; this happens even when the dialog is cancelled.
						DrawFullScreen(gr, new Region(new Rectangle(0, 0, defXOffset, this.Height)), false);
						gr.Dispose();
						return;
					}
				}
			}
			else if(selMode == SelectionMode.Column)	//if mode == column
			{
				if(ColSect == null) return;

				for(int i = 1; i < iSelCol.Length; i ++)
				{
					if(Math.Abs(iSelCol[i] - iSelCol[i - 1]) != 1) return;
				}

				for(int i = 0; i < ColSect.Length; i ++)
				{
					if(ColSect[i].iStPos == iSelCol[iSelCol.Length - 1])
					{
						SectNameDlg dlg = new SectNameDlg(ColSect[i].sName, RowSect, ColSect);		//show rename dialog

						if(dlg.ShowDialog() == DialogResult.OK)
						{
							ColSect[i].sName = dlg.GetText();
						}

						Graphics gr = this.CreateGraphics();
						// For columns, only the top strip of height defYOffset is repainted.
						DrawFullScreen(gr, new Region(new Rectangle(0, 0, this.Width, defYOffset)), false);
						gr.Dispose();
						return;
					}
				}
			}
		}

		/// <summary>
		/// The scan stops early because pRowHead is ascending. With entries 2 (height 30) and 5
		/// (height 40), index 3 returns the default at entry 5, index 5 returns 40, and index 9
		/// runs off the end and returns the default.
		/// </summary>
		private int GetRowHeight(int ind)
		{
			if(pRowHead != null) 
			{
				for(int i=0; i < pRowHead.Length; i ++)
				{
					if(pRowHead[i].index > ind) return defRowHeight;
					if(pRowHead[i].index == ind) return pRowHead[i].iHeight;
				}
			}
			else return defRowHeight;

			return defRowHeight;
		}

		/// <summary>
		/// This works the same way as GetRowHeight and relies on pColHead being ascending.
		/// </summary>
		private int GetColWidth(int ind)
		{
			if(pColHead != null) 
			{
				for(int i=0; i < pColHead.Length; i ++)
				{
					if(pColHead[i].index > ind) return defColWidth;
					if(pColHead[i].index == ind) return pColHead[i].iWidth;
				}
			}
			else return defColWidth;

			return defColWidth;
		}

		/// <summary>
		/// Asks for one new height or width for every selected row or column, then writes it into
		/// the property lists, inserting entries where none exist.
		/// </summary>
		private void OnResizeColRow(object sender, System.EventArgs e)
		{
			SizeDlg dlg = null;

			// The value -1 means nothing has been read yet and 0 means the sizes differ. For
			// example, heights 20, 20 and 35 end as 0, so the dialog opens with 0.
			int iSize = -1;

			if(selMode == SelectionMode.Row) 
			{
				for(int i = 0; i < iSelRow.Length; i ++)
				{
					if(iSize == -1) 
					{
						iSize = GetRowHeight(iSelRow[i]);
					}
					else
					{
						if(iSize != GetRowHeight(iSelRow[i])) 
						{
							iSize = 0;
							break;
						}
					}
				}

				// If the row selection is empty, the dialog gets -1.
				dlg = new SizeDlg("height", iSize);
			}
			else if(selMode == SelectionMode.Column)
			{
				for(int i = 0; i < iSelCol.Length; i ++)
				{
					if(iSize == -1) 
					{
						iSize = GetColWidth(iSelCol[i]);
					}
					else
					{
						if(iSize != GetColWidth(iSelCol[i])) 
						{
							iSize = 0;
							break;
						}
					}
				}

				dlg = new SizeDlg("width", iSize);
			}


			// The dialog is only created in row or column mode, so this catches every other mode.
			if(dlg == null)
			{
				MessageBox.Show("No rows or columns were selected\nfor resizing.", "Error",MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			if(dlg.ShowDialog() == DialogResult.OK)
			{
				int newSize = dlg.GetValue();
				
				// Values below 3, including zero and negatives, are raised to 3.
				if(newSize < 3) newSize = 3;

				if(selMode == SelectionMode.Row) 
				{
					for(int i = 0; i < iSelRow.Length; i++)
					{
						// Only the first selected row can find the list null; later iterations
						// take the else branch.
						if(pRowHead == null) 
						{
							pRowHead = new SRowProp[1];
							pRowHead[0] = new SRowProp();
							pRowHead[0].index = iSelRow[i];
							pRowHead[0].iHeight = newSize;
							pRowHead[0].rowCellsHead = null;
							pRowHead[0].bkCol = Color.Transparent;							
						}
						else
						{
							int iInd = 0;
							bool bFound = false;

							for(; iInd < pRowHead.Length; iInd ++)
							{
								if(pRowHead[iInd].index == iSelRow[i]) 
								{
									bFound = true;
									break;
								}
							}

							// A new entry is inserted before the first larger index so the list
							// stays ascending. With entries 2 and 7, adding row 5 stops at slot 1,
							// grows the array to 3, copies row 7 into slot 2 and reuses slot 1,
							// giving 2, 5, 7. Appending row 9 needs no shift, and the fresh object
							// at the end is used.
							if(!bFound)
							{
								for(iInd=0; iInd < pRowHead.Length; iInd ++)
								{
									if(pRowHead[iInd].index > iSelRow[i]) break;
								}

								Array.Resize(ref pRowHead, pRowHead.Length + 1);
								pRowHead[pRowHead.Length - 1] = new SRowProp();


								if(iInd != pRowHead.Length - 1) 
								{
									for(int j = pRowHead.Length - 1; j > iInd; j --)
									{
										pRowHead[j].CopyFrom(pRowHead[j - 1]);

									}
								}

								// The slot still holds a copy of the entry that was shifted up, so
								// its colour and cells must be reset.
								pRowHead[iInd].bkCol = Color.Transparent;
								pRowHead[iInd].rowCellsHead = null;
							}

							// An existing entry only has its height replaced; its colour and cells
							// are kept.
							pRowHead[iInd].index = iSelRow[i];
							pRowHead[iInd].iHeight = newSize;
						}
					}

					Graphics gr = this.CreateGraphics();
					DrawFullScreen(gr, gr.Clip, false);
					gr.Dispose();
				}
				else if(selMode == SelectionMode.Column)
				{
					for(int i = 0; i < iSelCol.Length; i++)
					{
						if(pColHead == null) 
						{
							pColHead = new SColProp[1];
							pColHead[0] = new SColProp();
							pColHead[0].index = iSelCol[i];
							pColHead[0].iWidth = newSize;
							pColHead[0].bkCol = Color.Transparent;							
						}
						else
						{
							int iInd = 0;
							bool bFound = false;

							for(; iInd < pColHead.Length; iInd ++)
							{
								if(pColHead[iInd].index == iSelCol[i]) 
								{
									bFound = true;
									break;
								}
							}

							if(!bFound)
							{
								for(iInd=0; iInd < pColHead.Length; iInd ++)
								{
									if(pColHead[iInd].index > iSelCol[i]) break;
								}

								Array.Resize(ref pColHead, pColHead.Length + 1);
								pColHead[pColHead.Length - 1] = new SColProp();


								if(iInd != pColHead.Length - 1) 
								{
									for(int j = pColHead.Length - 1; j > iInd; j --)
									{
										pColHead[j].CopyFrom(pColHead[j - 1]);
									}
								}

								// Column entries need only the colour reset, as they carry no
								// cells.
								pColHead[iInd].bkCol = Color.Transparent;
							}

							pColHead[iInd].index = iSelCol[i];
							pColHead[iInd].iWidth = newSize;
						}
					}

					Graphics gr = this.CreateGraphics();
					DrawFullScreen(gr, gr.Clip, false);
					gr.Dispose();
				}
				else 
				{
					MessageBox.Show("No rows or columns were selected\nfor setting new color.", "Error",MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}

		}

		/// <summary>
		/// Sets the background colour chosen in a ColorDialog on every selected row or column;
		/// cancelling the dialog changes nothing.
		/// </summary>
		private void OnSetCol(object sender, System.EventArgs e)
		{
			ColorDialog dlg = new ColorDialog();

			if(dlg.ShowDialog() == DialogResult.OK) 
			{
				if(selMode == SelectionMode.Row) 
				{
					SafeBuffer();
				
					for(int i = 0; i < iSelRow.Length; i++)
					{
						if(pRowHead == null) 
						{
							// Since the row has no entry, SafeBuffer receives a fresh record
							// holding only the index and height -1, not an existing entry.
							SRowProp nRowProp = new SRowProp();
							nRowProp.iHeight = -1;
							nRowProp.index = iSelRow[i];
							SafeBuffer(nRowProp, SafeType.RowProp);

							pRowHead = new SRowProp[1];
							pRowHead[0] = new SRowProp();
							pRowHead[0].index = iSelRow[i];
							// New entries take the default height, so GetRowHeight returns the
							// same value as before the colour was set.
							pRowHead[0].iHeight = defRowHeight;
							pRowHead[0].rowCellsHead = null;
							pRowHead[0].bkCol = dlg.Color;							
						}
						else
						{
							int iInd = 0;
							bool bFound = false;

							for(; iInd < pRowHead.Length; iInd ++)
							{
								if(pRowHead[iInd].index == iSelRow[i]) 
								{
									bFound = true;
									break;
								}
							}

							if(!bFound)
							{
								SRowProp nRowProp = new SRowProp();
								nRowProp.iHeight = -1;
								nRowProp.index = iSelRow[i];
								SafeBuffer(nRowProp, SafeType.RowProp);

								for(iInd=0; iInd < pRowHead.Length; iInd ++)
								{
									if(pRowHead[iInd].index > iSelRow[i]) break;
								}

								Array.Resize(ref pRowHead, pRowHead.Length + 1);
								pRowHead[pRowHead.Length - 1] = new SRowProp();


								if(iInd != pRowHead.Length - 1) 
								{
									for(int j = pRowHead.Length - 1; j > iInd; j --)
									{
										pRowHead[j].CopyFrom(pRowHead[j - 1]);
										
									}
								}

								// An inserted entry likewise gets the default height and no cells,
								// while the colour is written below.
								pRowHead[iInd].iHeight = defRowHeight;
								pRowHead[iInd].rowCellsHead = null;
							}
							else 
							{
								// An existing entry goes to SafeBuffer before its colour is
								// overwritten; its height and cells stay.
								SafeBuffer(pRowHead[iInd], SafeType.RowProp);
							}

							pRowHead[iInd].index = iSelRow[i];
							pRowHead[iInd].bkCol = dlg.Color;
						}
					}

					Graphics gr = this.CreateGraphics();
					DrawFullScreen(gr, gr.Clip, false);
					gr.Dispose();
				} 
				else if(selMode == SelectionMode.Column) 
				{
					// Columns follow the row logic, with width in place of height.
					SafeBuffer();

					for(int i = 0; i < iSelCol.Length; i++)
					{
						if(pColHead == null) 
						{
							SColProp nColProp = new SColProp();
							nColProp.iWidth = -1;
							nColProp.index = iSelCol[i];
							SafeBuffer(nColProp, SafeType.ColProp);

							pColHead = new SColProp[1];
							pColHead[0] = new SColProp();
							pColHead[0].index = iSelCol[i];
							pColHead[0].iWidth = defColWidth;
							pColHead[0].bkCol = dlg.Color;							
						}
						else
						{
							int iInd = 0;
							bool bFound = false;

							for(; iInd < pColHead.Length; iInd ++)
							{
								if(pColHead[iInd].index == iSelCol[i]) 
								{
									bFound = true;
									break;
								}
							}

							if(!bFound)
							{
								SColProp nColProp = new SColProp();
								nColProp.iWidth = -1;
								nColProp.index = iSelCol[i];
								SafeBuffer(nColProp, SafeType.ColProp);

								for(iInd=0; iInd < pColHead.Length; iInd ++)
								{
									if(pColHead[iInd].index > iSelCol[i]) break;
								}

								Array.Resize(ref pColHead, pColHead.Length + 1);
								pColHead[pColHead.Length - 1] = new SColProp();


								if(iInd != pColHead.Length - 1) 
								{
										for(int j = pColHead.Length - 1; j > iInd; j --)
									{
										pColHead[j].CopyFrom(pColHead[j - 1]);

									}
								}


								pColHead[iInd].iWidth = defColWidth;
							}
							else 
							{
								SafeBuffer(pColHead[iInd], SafeType.ColProp);
							}

							pColHead[iInd].index = iSelCol[i];
							pColHead[iInd].bkCol = dlg.Color;
						}
					}

					Graphics gr = this.CreateGraphics();
					DrawFullScreen(gr, gr.Clip, false);
					gr.Dispose();
				}
				else 
				{
					MessageBox.Show("No rows or columns were selected\nfor setting new color.", "Error",MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}

		/// <summary>
		/// Resets the background colour to transparent. Entries stay in the lists, so custom
		/// heights and widths survive.
		/// </summary>
		private void OnRemCol(object sender, System.EventArgs e)
		{
			if(selMode == SelectionMode.Row) 
			{
				if(pRowHead != null)
				{
					for(int i = 0; i < pRowHead.Length; i ++)
					{
						// This matches entries from the lowest to the highest selected index;
						// selected rows without an entry need nothing.
						if(pRowHead[i].index >= iSelRow[iSelRow.Length - 1] && pRowHead[i].index <= iSelRow[0])
						{
							pRowHead[i].bkCol = Color.Transparent;
						}
					}
				}

				Graphics gr = this.CreateGraphics();
				DrawFullScreen(gr, gr.Clip, false);
				gr.Dispose();
				return;
			}
			else if(selMode == SelectionMode.Column)
			{
				if(pColHead != null) 
				{
					for(int i = 0; i < pColHead.Length; i ++) 
					{
						if(pColHead[i].index >= iSelCol[iSelCol.Length - 1] && pColHead[i].index <= iSelCol[0])
						{
							pColHead[i].bkCol = Color.Transparent;
						}
					}
				}

				Graphics gr = this.CreateGraphics();
				DrawFullScreen(gr, gr.Clip, false);
				gr.Dispose();
				return;
			}
			else if(selMode == SelectionMode.Cell)
			{
				// In cell mode, every row and column entry loses its colour, not only those under
				// the selected cells.
				if(pRowHead != null)
				{
					for(int i=0; i < pRowHead.Length; i ++)
					{
						pRowHead[i].bkCol = Color.Transparent;
					}
				}

				if(pColHead != null) 
				{
					for(int i = 0; i < pColHead.Length; i ++) 
					{
						pColHead[i].bkCol = Color.Transparent;
					}
				}

				Graphics gr = this.CreateGraphics();
				DrawFullScreen(gr, gr.Clip, false);
				gr.Dispose();
				return;
			}
			else 
			{
				MessageBox.Show("No rows or columns were selected\nfor removing color property.", "Error",MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Turns a contiguous selection into a section, or merges it with every section it
		/// overlaps.
		/// </summary>
		private void OnIncludeToSection(object sender, System.EventArgs e)
		{
			Region reg = new Region();

			reg.MakeEmpty();

			if(selMode == SelectionMode.Row) 
			{
				for(int i = 1; i < iSelRow.Length; i ++) 
				{
					if(Math.Abs(iSelRow[i] - iSelRow[i - 1]) != 1) return;
				}

				// With no sections yet, cancelling the name dialog returns without any change or
				// repaint.
				if(RowSect == null) 
				{

					SectNameDlg dlg = new SectNameDlg("Section_"+iSectNum.ToString(), RowSect, ColSect);
					if(dlg.ShowDialog() == DialogResult.OK)
					{
						RowSect = new Sect[1];
						RowSect[0] = new Sect();
						RowSect[0].iStPos = iSelRow[iSelRow.Length - 1];
						RowSect[0].iEdPos = iSelRow[0];
						RowSect[0].sName = dlg.GetText();						//request name for section
						// An empty name falls back to the default, and iSectNum advances only when
						// a section is actually created.
						if(RowSect[0].sName == "") RowSect[0].sName = "Section_"+iSectNum.ToString();
						iSectNum ++;
						// Setting defXOffset to 25 opens the left strip in which row section names
						// are drawn.
						defXOffset = 25;
					}
					else return;
				}
				else
				{

					int iSSelSt = iSelRow[iSelRow.Length - 1];
					int iSSelEnd = iSelRow[0];

					int[] aSel = new int[0];

					for(int i = 0; i < RowSect.Length; i ++) 
					{
						// A section counts as overlapping when it shares at least one row with the
						// selection; a merely adjacent section does not. With selection 4..6,
						// section 6..9 counts but 7..9 does not.
						if((RowSect[i].iStPos >= iSSelSt && RowSect[i].iStPos <= iSSelEnd) ||
							(RowSect[i].iEdPos >= iSSelSt && RowSect[i].iStPos <= iSSelEnd) ||
							(iSSelSt >= RowSect[i].iStPos && iSSelSt <= RowSect[i].iEdPos) || 
							(iSSelEnd >= RowSect[i].iStPos && iSSelEnd <= RowSect[i].iEdPos)) 
						{

							// A selection that exactly equals an existing section leaves
							// everything unchanged.
							if(iSSelSt == RowSect[i].iStPos && iSSelEnd == RowSect[i].iEdPos) return;

							Array.Resize(ref aSel, aSel.Length + 1);
							aSel[aSel.Length - 1] = i;
						}
					}

					// The new section is appended at the end, not placed in position order.
					if(aSel.Length == 0) 
					{
						SectNameDlg dlg = new SectNameDlg("Section_"+iSectNum.ToString(), RowSect, ColSect);
						if(dlg.ShowDialog() == DialogResult.OK)
						{
							Array.Resize(ref RowSect, RowSect.Length + 1);
							RowSect[RowSect.Length - 1] = new Sect();
							RowSect[RowSect.Length - 1].iStPos = iSelRow[iSelRow.Length - 1];
							RowSect[RowSect.Length - 1].iEdPos = iSelRow[0];
							RowSect[RowSect.Length - 1].sName = dlg.GetText();						//request name for section
							if(RowSect[RowSect.Length - 1].sName == "") 
							{
								RowSect[RowSect.Length - 1].sName = "Section_"+iSectNum.ToString();
							}
							iSectNum ++;
							defXOffset = 25;
						}
						else return;
					} 
					else 
					{
						// The first overlapping section is widened to span the selection and
						// every overlapping section. For example, selecting 4..6 with sections 2..4
						// and 6..9 gives 2..9.
						for(int i = 0; i < aSel.Length; i ++)
						{
							iSSelSt = Math.Min(iSSelSt, RowSect[aSel[i]].iStPos);
							iSSelEnd = Math.Max(iSSelEnd, RowSect[aSel[i]].iEdPos);
						}

						RowSect[aSel[0]].iStPos = iSSelSt;
						RowSect[aSel[0]].iEdPos = iSSelEnd;

						// This is the number of sections to drop: every overlapping section except
						// the first, which keeps its name and receives the merged range.
						int newLength = aSel.Length - 1;

						// Sections after the first dropped one are moved down, skipping the other
						// overlapping indices. With A 2..4, B 6..9 and C 12..14 and selection
						// 4..6, aSel is {0, 1}: A becomes 2..9, C moves into slot 1, and the
						// resize leaves A and C.
						if(RowSect.Length > aSel.Length && aSel.Length > 1) 
						{
							int k = aSel[1];
							for(int i=aSel[1]; i < RowSect.Length; i++) 
							{
								if(Array.IndexOf(aSel, i) > 0) continue;
								RowSect[k++] = RowSect[i];
							}
						}

						// When every section overlaps, no compaction runs and the resize keeps
						// only slot 0, which is the first overlap.
						Array.Resize(ref RowSect, RowSect.Length - newLength);
					}
				}

				Graphics gr = this.CreateGraphics();
				DrawFullScreen(gr, gr.Clip, false);
				gr.Dispose();
				
				return;
			} 
			else if(selMode == SelectionMode.Column) 
			{

				// Columns follow the row logic, using ColSect and defYOffset.
				for(int i = 1; i < iSelCol.Length; i ++) 
				{
					if(Math.Abs(iSelCol[i] - iSelCol[i - 1]) != 1) return;
				}

				if(ColSect == null) 
				{
					SectNameDlg dlg = new SectNameDlg("Section_"+iSectNum.ToString(), RowSect, ColSect);
					if(dlg.ShowDialog() == DialogResult.OK)
					{
						ColSect = new Sect[1];
						ColSect[0] = new Sect();
						ColSect[0].iStPos = iSelCol[iSelCol.Length - 1];
						ColSect[0].iEdPos = iSelCol[0];
						ColSect[0].sName = dlg.GetText();						//request name for section
						if(ColSect[0].sName == "") ColSect[0].sName = "Section_"+iSectNum.ToString();
						iSectNum ++;
						// Setting defYOffset to 25 opens the top strip in which column section
						// names are drawn.
						defYOffset = 25;
					}
					else return;
				}
				else
				{
					int iSSelSt = iSelCol[iSelCol.Length - 1];
					int iSSelEnd = iSelCol[0];

					int[] aSel = new int[0];

					for(int i = 0; i < ColSect.Length; i ++) 
					{
						if((ColSect[i].iStPos >= iSSelSt && ColSect[i].iStPos <= iSSelEnd) ||
							(ColSect[i].iEdPos >= iSSelSt && ColSect[i].iStPos <= iSSelEnd) ||
							(iSSelSt >= ColSect[i].iStPos && iSSelSt <= ColSect[i].iEdPos) || 
							(iSSelEnd >= ColSect[i].iStPos && iSSelEnd <= ColSect[i].iEdPos)) 
						{

							if(iSSelSt == ColSect[i].iStPos && iSSelEnd == ColSect[i].iEdPos) return;

							Array.Resize(ref aSel, aSel.Length + 1);
							aSel[aSel.Length - 1] = i;
						}
					}

					if(aSel.Length == 0) 
					{
						SectNameDlg dlg = new SectNameDlg("Section_"+iSectNum.ToString(), RowSect, ColSect);
						if(dlg.ShowDialog() == DialogResult.OK)
						{
							Array.Resize(ref ColSect, ColSect.Length + 1);
							ColSect[ColSect.Length - 1] = new Sect();
							ColSect[ColSect.Length - 1].iStPos = iSelCol[iSelCol.Length - 1];
							ColSect[ColSect.Length - 1].iEdPos = iSelCol[0];
							ColSect[ColSect.Length - 1].sName = dlg.GetText();						//request name for section
							if(ColSect[ColSect.Length - 1].sName == "") ColSect[ColSect.Length - 1].sName = "Section_"+iSectNum.ToString();
							iSectNum ++;
							defYOffset = 25;
						}
						else return;
					} 
					else 
					{
						for(int i = 0; i < aSel.Length; i ++)
						{
							iSSelSt = Math.Min(iSSelSt, ColSect[aSel[i]].iStPos);
							iSSelEnd = Math.Max(iSSelEnd, ColSect[aSel[i]].iEdPos);
						}

						ColSect[aSel[0]].iStPos = iSSelSt;
						ColSect[aSel[0]].iEdPos = iSSelEnd;

						int newLength = aSel.Length - 1;

						if(ColSect.Length > aSel.Length && aSel.Length > 1) 
						{
							int k = aSel[1];
							for(int i=aSel[1]; i < ColSect.Length; i++) 
							{
								if(Array.IndexOf(aSel, i) > 0) continue;
								ColSect[k++] = ColSect[i];
							}
						}

						Array.Resize(ref ColSect, ColSect.Length - newLength);
					}
				}

				Graphics gr = this.CreateGraphics();
				DrawFullScreen(gr, gr.Clip, false);
				gr.Dispose();
				return;
			}

			// This is reached only for modes other than row or column, because both of those
			// branches return.
			MessageBox.Show("No rows or columns were selected\nfor inclusion into a section.", "Error",MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
	}
}
