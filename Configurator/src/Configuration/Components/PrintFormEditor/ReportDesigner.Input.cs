/*
 * Handles user input for the report designer grid: excluding rows or columns from sections,
 * resizing, double-click cell editing and section renaming, Enter in the cell editor, the mouse
 * wheel, and keyboard navigation and shortcuts. All handlers share the control's fields, mainly
 * selectedBlocks (with [0,0] as the anchor cell and [0,1] as the moving corner of a Shift
 * selection), selMode, the RowSect/ColSect arrays with their defXOffset/defYOffset margins, and
 * the bShift/bCtrl modifier flags. Each handler first updates that state, then creates a Graphics,
 * redraws through DrawFullScreen (either the whole clip or a small region), and disposes the
 * Graphics.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Configurator.UI.Forms;

namespace Configurator.Configuration.Components.PrintFormEditor
{
	public partial class ReportDesigner : System.Windows.Forms.UserControl
	{
		#region pubic methods
		/// <summary>
		/// Shrinks or removes row sections (in Row mode) or column sections (in Column mode) so the
		/// selected run of indices no longer belongs to any section; in Cell mode it drops every
		/// section; in any other mode it only shows a warning.
		/// </summary>
		private void OnExcludeFromSection(object sender, EventArgs e)
		{
			Region reg = new Region()				;
			reg.MakeEmpty()							;

			if(selMode == ReportDesigner.SelectionMode.Row)
			{ // exclusion from row section
				// A selection with a gap, such as 3,4,6, returns silently with no change. The
				// tests below treat the last entry of iSelRow as the low end of the selection and
				// the first entry as its high end.
				for(int i = 1; i < iSelRow.Length; i++)	// check if rows are sequential
					if(Math.Abs(iSelRow[i] - iSelRow[i-1]) != 1) return;
				if(RowSect == null) return;
				for(int i = 0; i < RowSect.Length; i++)
				{
					// Three cases per section. If the selection covers the section's tail, the end
					// is trimmed: section 3..8 with selection 8,7,6 becomes 3..5. If it covers the
					// head, the start is moved: 3..8 with selection 4,3,2 becomes 5..8. If the
					// whole section lies inside the selection, it is removed.
					if(iSelRow[iSelRow.Length-1] > RowSect[i].iStPos && iSelRow[iSelRow.Length-1] <= RowSect[i].iEdPos && iSelRow[0] >= RowSect[i].iEdPos)
						RowSect[i].iEdPos = iSelRow[iSelRow.Length-1]-1;
					else if(iSelRow[0] >= RowSect[i].iStPos && iSelRow[0] < RowSect[i].iEdPos && iSelRow[iSelRow.Length-1] <= RowSect[i].iStPos)
						RowSect[i].iStPos = iSelRow[0]+1;
					else if(RowSect[i].iStPos >= iSelRow[iSelRow.Length-1] && RowSect[i].iStPos <= iSelRow[0] &&
						RowSect[i].iEdPos >= iSelRow[iSelRow.Length-1] && RowSect[i].iEdPos <= iSelRow[0])
					{
						// Removal shifts later sections down one slot and shrinks the array; the
						// order of the remaining sections is kept.
						for(int j = i+1; j < RowSect.Length; j++)	RowSect[j-1] = RowSect[j]				;
						Array.Resize(ref RowSect, RowSect.Length-1)												;
						// Once the last section is gone, the array is set to null rather than left
						// empty, and the row-section margin is zeroed so the grid no longer
						// reserves space for it.
						if(RowSect.Length == 0)
						{
							RowSect = null;
							defXOffset = 0;
							break					;
						}
						else
						{
							// Stepping i back makes the loop re-test the section that was just
							// shifted into slot i, which would otherwise be skipped.
							i--					;
							continue			;
						}
					}
				}
				// A full redraw is needed because trimming a section or zeroing the margin can
				// move every cell on screen.
				Graphics g = CreateGraphics()	;
				DrawFullScreen(g, g.Clip, false);
				g.Dispose()	;
			}
			else if(selMode == ReportDesigner.SelectionMode.Column)
			{ // exclusion from columns section
				// Mirrors the row branch for columns; column sections own defYOffset, the top
				// margin, instead of defXOffset.
				for(int i = 1; i < iSelCol.Length; i++)	// check if columns are sequential
					if(Math.Abs(iSelCol[i] - iSelCol[i-1]) != 1) return;
				if(ColSect == null) return;
				for(int i = 0; i < ColSect.Length; i++)
				{
					if(iSelCol[iSelCol.Length-1] > ColSect[i].iStPos && iSelCol[iSelCol.Length-1] <= ColSect[i].iEdPos && iSelCol[0] >= ColSect[i].iEdPos)
						ColSect[i].iEdPos = iSelCol[iSelCol.Length-1]-1;
					else if(iSelCol[0] >= ColSect[i].iStPos && iSelCol[0] < ColSect[i].iEdPos && iSelCol[iSelCol.Length-1] <= ColSect[i].iStPos)
						ColSect[i].iStPos = iSelCol[0]+1;
					else if(ColSect[i].iStPos >= iSelCol[iSelCol.Length-1] && ColSect[i].iStPos <= iSelCol[0] &&
						ColSect[i].iEdPos >= iSelCol[iSelCol.Length-1] && ColSect[i].iEdPos <= iSelCol[0])
					{
						for(int j = i+1; j < ColSect.Length; j++)	ColSect[j-1] = ColSect[j]								;
						Array.Resize(ref ColSect, ColSect.Length-1)													;
						if(ColSect.Length == 0)
						{
							ColSect = null;
							defYOffset = 0;
							break					;
						}
						else
						{
							i--					;
							continue			;
						}
					}
				}
				Graphics g = CreateGraphics()	;
				DrawFullScreen(g, g.Clip, false);
				g.Dispose()	;
			}
			else if(selMode == ReportDesigner.SelectionMode.Cell)
			{	// clear links of all rows and columns
				// In Cell mode there is no run of indices to test, so every row and column section
				// is discarded and both margins collapse.
				RowSect = null;
				ColSect = null;
				defXOffset = 0;
				defYOffset = 0;
				// redraw
				Graphics g = CreateGraphics() ;
				DrawFullScreen(g, g.Clip, false);
				g.Dispose()	;
			}
			else
				MessageBox.Show("No rows or columns were selected\nfor exclusion from section.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		#endregion pubic methods

		#region Events

		/// <summary>
		/// Enforces a minimum size of one row header plus one column (and one header plus one row)
		/// past the section margin. For example, with offset 0, header 40, column 60 and bar 17, a
		/// width of 100 is reset to 117.
		/// </summary>
		private void ReportDesigner_Resize(object sender, EventArgs e)
		{
			if(Width <= defXOffset+defRowHeaderWidth+defColWidth) Width = defXOffset+defRowHeaderWidth+defColWidth+defSBarSize;
			if(Height <= defYOffset+defColHeaderHeight+defRowHeight) Height = defYOffset+defColHeaderHeight+defRowHeight+defSBarSize;

			// The cached screen images are disposed and nulled, so the redraw below runs without
			// the images sized for the old client area.
			if(screenImg != null)	{screenImg.Dispose(); screenImg = null;}
			if(screenInv != null)	{screenInv.Dispose(); screenInv = null;}

			Graphics g = CreateGraphics() ;

			DrawFullScreen(g, g.Clip, false);

			g.Dispose()	;
		}

		/// <summary>
		/// A left double-click does one of three things depending on where it lands: inside the
		/// cell area in Cell mode it opens an inline TextBox editor over the anchor cell, above the
		/// column-section margin it renames a column section, and left of the row-section margin it
		/// renames a row section.
		/// </summary>
		private void ReportDesigner_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left && e.X > defRowHeaderWidth+defXOffset && e.Y > defColHeaderHeight+defYOffset &&
				SelectionMode.Cell == selMode && Focused)
			{ // start edit
				Graphics g = CreateGraphics();
				newCellEdit = new System.Windows.Forms.TextBox();
				newCellEdit.Multiline = true;
				newCellEdit.BorderStyle = BorderStyle.None;
				newCellEdit.KeyDown +=new KeyEventHandler(newCellEdit_KeyDown);
				// GetCellProp returns null for a cell with no stored properties; the editor then
				// keeps TextBox defaults and starts empty.
				SCellProp pC = SCellProp.GetCellProp(pRowHead, selectedBlocks[0,0]);
				if(pC != null)
				{
					// A fully transparent cell background (alpha 0) is swapped for white so the
					// editor is not drawn transparent over the grid.
					if(pC.bkCol.A == 0) newCellEdit.BackColor = Color.White;
					else				newCellEdit.BackColor = pC.bkCol;
					newCellEdit.ForeColor = pC.textCol;
					newCellEdit.Font = pC.cellFont;
					newCellEdit.Text = new string(pC.cellData);
				}
				// set location and size
				Rectangle r;
				// A positive iCol2 marks a cell spanning several columns and rows, so the editor
				// covers the whole merged rectangle from (iCol,iRow) to (iCol2,iRow2) instead of
				// one cell.
				if(pC != null && pC.iCol2 > 0)
					r = GetSelectionRectangle(new Point(pC.iCol, pC.iRow), new Point(pC.iCol2, pC.iRow2));
				else 
					r = GetCellRect(selectedBlocks[0,0]);
				// The 2-pixel inset and the width and height reduced by 3 keep the editor inside
				// the cell's grid lines.
				newCellEdit.Location = new Point(r.X+2, r.Y+2);
				newCellEdit.Size = new Size(r.Width-3, r.Height-3);
				// With AcceptsReturn false on a multiline TextBox, plain Enter does not add a
				// line; Ctrl+Enter still does, which is the case newCellEdit_KeyDown lets through.
				newCellEdit.AcceptsReturn = false;
				Controls.Add(newCellEdit);
				newCellEdit.Focus();
				g.Dispose();
			}
			else if(e.Button == MouseButtons.Left && e.Y < defYOffset && Focused) 
			{ // column header rename
				Rectangle startR, endR;
				// Each column section is tested by the pixel span from the left edge of its first
				// column to the right edge of its last column; every section whose span contains
				// the click triggers OnRename.
				for(int i = 0; i < ColSect.Length; i++)
				{
					startR = GetCellRect(new Point(ColSect[i].iStPos, 1))	;
					endR = GetCellRect(new Point(ColSect[i].iEdPos, 1))		;
					if(e.X >= startR.Left && e.X <= endR.Right) OnRename(sender, new EventArgs())			;
				}
			}
			else if(e.Button == MouseButtons.Left && e.X < defXOffset && Focused) 
			{ // row header rename
				Rectangle startR, endR;
				for(int i = 0; i < RowSect.Length; i++)
				{
					startR = GetCellRect(new Point(1, RowSect[i].iStPos))	;
					endR = GetCellRect(new Point(1, RowSect[i].iEdPos))		;
					if(e.Y >= startR.Top && e.Y <= endR.Bottom) OnRename(sender, new EventArgs())			;
				}
			}
		}

		/// <summary>
		/// Enter without Ctrl commits by simulating a left mouse-down one pixel inside the cell
		/// directly below the anchor, so editing ends the same way a click there would end it and
		/// the selection moves down one row.
		/// </summary>
		private void newCellEdit_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return && e.Modifiers != Keys.Control)
			{
				Rectangle r = GetCellRect(new Point(selectedBlocks[0,0].X, selectedBlocks[0,0].Y+1));
				MouseEventArgs me = new MouseEventArgs(MouseButtons.Left, 1, r.X+1, r.Y+1, 0);
				ReportDesigner_MouseDown(sender, me);
			}
		}

		/// <summary>
		/// Each wheel event scrolls 4 rows; a Delta of zero falls into the else branch and scrolls
		/// down.
		/// </summary>
		private void ReportDesigner_MouseWheel(object sender, MouseEventArgs e)
		{
			if(e.Delta > 0) PerformScroll(ScrollDirection.Up, 4);
			else			PerformScroll(ScrollDirection.Down, 4);
		}

		#endregion Events

		#region Overrides
		/// <summary>
		/// Intercepts key messages before normal WinForms processing, so arrows, Enter and the Ctrl
		/// shortcuts are handled by the grid rather than moving focus or being taken by the form.
		/// </summary>
		public override bool PreProcessMessage(ref Message m)
		{                                                
			if(m.Msg == WM_KEYDOWN)
			{
				// The virtual key code is carried in the low 16 bits of WParam.
				Keys k = (Keys)((int)m.WParam & 0xFFFF);
				// This Graphics is shared by every key branch and disposed after the switch.
				// Before the switch, an unshifted key with the anchor outside the visible window
				// scrolls the view so the anchor becomes the first visible column or row. For
				// example, with iStCol 5 and 40 entries in iCurColWidth, the window is columns 5
				// through 22.
				Graphics g = this.CreateGraphics() ;

				// First and foremost case check (scrolling by keyboard)
				if((selectedBlocks[0,0].X <  iStCol || selectedBlocks[0,0].X > iStCol+iCurColWidth.Length/2-3) && !bShift && k != Keys.ShiftKey)
				{ 	iStCol = selectedBlocks[0,0].X; GetCurColWidth(iStCol); DrawFullScreen(g, g.Clip, false);	}
				else if(selectedBlocks[0,0].Y <  iStRow || selectedBlocks[0,0].Y > iStRow+iCurRowHeight.Length/2-3)
					if(!bShift && k != Keys.ShiftKey)
					{ 	iStRow = selectedBlocks[0,0].Y; GetCurRowHeight(iStRow); DrawFullScreen(g, g.Clip, false);	}

				switch(k)
				{
				// Enter with no editor open starts editing by simulating a double-click one pixel
				// inside the anchor cell.
				case Keys.Return:	if(newCellEdit == null) 
									{
										Rectangle r = GetCellRect(selectedBlocks[0,0]);											
										MouseEventArgs me = new MouseEventArgs(MouseButtons.Left, 1, r.X+1, r.Y+1, 0);
										ReportDesigner_MouseDoubleClick(this, me);
									} break;
				// Modifier state is tracked by hand through keydown and keyup messages, which are
				// cleared below, instead of being read from Control.ModifierKeys.
				case Keys.ShiftKey: bShift = true; break;
				case Keys.ControlKey: bCtrl = true; break;
				// Shift+Up moves only the corner [0,1] and stops at row 1, scrolling up one row
				// first when that corner sits on the top visible row.
				case Keys.Up:	if(bShift)
								{
									if(selectedBlocks[0, 1].Y == 1) break;
									if(selectedBlocks[0, 1].Y == iStRow) PerformScroll(ScrollDirection.Up, 1);
									RefreshCellsSelection(selectedBlocks[0, 0], new Point(selectedBlocks[0, 1].X, selectedBlocks[0, 1].Y-1));
								}
								else
								{
									// A plain arrow key collapses any row, column or multi-cell
									// selection back to a single cell before moving.
									if(selMode != ReportDesigner.SelectionMode.Cell && selMode != ReportDesigner.SelectionMode.Cells) ClearSelection(g);
									if(selMode == ReportDesigner.SelectionMode.Cells) ClearSelection(g, selectedBlocks, selectedBlocks.Length/2) ;
									selMode =  ReportDesigner.SelectionMode.Cell;
									if(selectedBlocks[0, 0].Y == 1) break;
									if(selectedBlocks[0, 0].Y == iStRow) PerformScroll(ScrollDirection.Up, 1);
									// detect if we are on another cell + complete condition
									Point pp = selectedBlocks[0, 0];
									// GetCellInd yields a row-head index in X and a cell index in
									// Y, with a negative X when no stored cell covers the point;
									// for a merged block, a Combined part is looked up again
									// through the block's (iCol2,iRow2) corner.
									Point pOuter = SCellProp.GetCellInd(pRowHead, pp);
									if(pOuter.X >= 0 && pRowHead[pOuter.X].rowCellsHead[pOuter.Y].iCol2 > 0)
									{
										if((pRowHead[pOuter.X].rowCellsHead[pOuter.Y].cellType & SCellProp.CellType.Combined) == SCellProp.CellType.Combined)
										{ // if was selected not from the top but from the side: recalculate pOuter for this
											pOuter = SCellProp.GetCellInd(pRowHead, new Point(pRowHead[pOuter.X].rowCellsHead[pOuter.Y].iCol2, pRowHead[pOuter.X].rowCellsHead[pOuter.Y].iRow2));
										}
										// From a merged block, Up jumps to the row above the
										// block's top row (iRow-1) and stops at row 1.
										if(pRowHead[pOuter.X].rowCellsHead[pOuter.Y].iRow <= 1) break;
										selectedBlocks[0, 0] = new Point(selectedBlocks[0, 0].X, pRowHead[pOuter.X].rowCellsHead[pOuter.Y].iRow-1);
									}
									else
									{
										selectedBlocks[0, 0] = new Point(selectedBlocks[0, 0].X, selectedBlocks[0, 0].Y - 1);
									}
									// Both corners are set to the new cell, so the selection
									// becomes a single cell.
									selectedBlocks[0, 1] = selectedBlocks[0, 0];
									Rectangle r = GetCellRect(selectedBlocks[0, 0]);
									ClearSelection(g, pp);
									// The redraw region is the new cell inflated by 3 pixels, to
									// cover the selection frame, plus that row's header strip so
									// the header highlight follows.
									Region reg = new Region(new Rectangle(r.X-3, r.Y-3, r.Width+6, r.Height+6));
									reg.Union(new Rectangle(defXOffset, r.Y, defRowHeaderWidth, r.Height));
									DrawFullScreen(g, reg, false);
								}
								break;
				case Keys.Down:	if(bShift)
								{
									// The bottom visible row is iStRow + iCurRowHeight.Length/2 -
									// 3, the same window used by the scroll check above; Down has
									// no lower bound.
									if(selectedBlocks[0, 1].Y == (iCurRowHeight.Length/2)+(iStRow)-3) PerformScroll(ScrollDirection.Down, 1);
									RefreshCellsSelection(selectedBlocks[0, 0], new Point(selectedBlocks[0, 1].X, selectedBlocks[0, 1].Y+1));
								}
								else
								{
									if(selMode != ReportDesigner.SelectionMode.Cell && selMode != ReportDesigner.SelectionMode.Cells) ClearSelection(g);
									if(selMode == ReportDesigner.SelectionMode.Cells) ClearSelection(g, selectedBlocks, selectedBlocks.Length/2) ;
									selMode =  ReportDesigner.SelectionMode.Cell;
									if(selectedBlocks[0, 0].Y == (iStRow+iCurRowHeight.Length/2)-3) PerformScroll(ScrollDirection.Down, 1);
									// detect if we are on another cell + complete condition
									Point pp = selectedBlocks[0, 0];
									Point pOuter = SCellProp.GetCellInd(pRowHead, pp);
									if(pOuter.X >= 0 && pRowHead[pOuter.X].rowCellsHead[pOuter.Y].iCol2 > 0)
									{
										if((pRowHead[pOuter.X].rowCellsHead[pOuter.Y].cellType & SCellProp.CellType.Combined) == SCellProp.CellType.Combined)
										{ // if was selected not from the top but from the side: recalculate pOuter for this
											pOuter = SCellProp.GetCellInd(pRowHead, new Point(pRowHead[pOuter.X].rowCellsHead[pOuter.Y].iCol2, pRowHead[pOuter.X].rowCellsHead[pOuter.Y].iRow2));
										}
										// From a merged block, Down jumps to the row below the
										// block's bottom row (iRow2+1).
										selectedBlocks[0, 0] = new Point(selectedBlocks[0, 0].X, pRowHead[pOuter.X].rowCellsHead[pOuter.Y].iRow2+1);
									}
									else
									{
										selectedBlocks[0, 0] = new Point(selectedBlocks[0, 0].X, selectedBlocks[0, 0].Y+1);
									}
									selectedBlocks[0, 1] = selectedBlocks[0, 0];
									Rectangle r = GetCellRect(selectedBlocks[0, 0]);
									ClearSelection(g, pp);
									Region reg = new Region(new Rectangle(r.X-3, r.Y-3, r.Width+6, r.Height+6));
									reg.Union(new Rectangle(defXOffset, r.Y, defRowHeaderWidth, r.Height));
									DrawFullScreen(g, reg, false);
								}
								break;
				// Left mirrors Up on the X axis: it stops at column 1 and scrolls left when on the
				// first visible column.
				case Keys.Left: if(bShift)
								{
									if(selectedBlocks[0, 1].X == 1) break;
									if(selectedBlocks[0, 1].X == iStCol) PerformScroll(ScrollDirection.Left, 1);
									RefreshCellsSelection(selectedBlocks[0, 0], new Point(selectedBlocks[0, 1].X-1, selectedBlocks[0, 1].Y));
								}
								else
								{
									if(selMode != ReportDesigner.SelectionMode.Cell && selMode != ReportDesigner.SelectionMode.Cells) ClearSelection(g);
									if(selMode == ReportDesigner.SelectionMode.Cells) ClearSelection(g, selectedBlocks, selectedBlocks.Length/2) ;
									selMode =  ReportDesigner.SelectionMode.Cell;
									if(selectedBlocks[0, 0].X == 1) break;
									if(selectedBlocks[0, 0].X == iStCol) PerformScroll(ScrollDirection.Left, 1);
									// detect if we are on another cell + complete condition
									Point pp = selectedBlocks[0, 0];
									Point pOuter = SCellProp.GetCellInd(pRowHead, pp);
									if(pOuter.X >= 0 && pRowHead[pOuter.X].rowCellsHead[pOuter.Y].iCol2 > 0)
									{
										if((pRowHead[pOuter.X].rowCellsHead[pOuter.Y].cellType & SCellProp.CellType.Combined) == SCellProp.CellType.Combined)
										{ // if was selected not from the top but from the side: recalculate pOuter for this
											pOuter = SCellProp.GetCellInd(pRowHead, new Point(pRowHead[pOuter.X].rowCellsHead[pOuter.Y].iCol2, pRowHead[pOuter.X].rowCellsHead[pOuter.Y].iRow2));
										}
										// From a merged block, Left jumps to the column before the
										// block's first column (iCol-1), stopping at column 1.
										if(pRowHead[pOuter.X].rowCellsHead[pOuter.Y].iCol <= 1) break;
										selectedBlocks[0, 0] = new Point(pRowHead[pOuter.X].rowCellsHead[pOuter.Y].iCol-1, selectedBlocks[0, 0].Y);
									}
									else
									{
										selectedBlocks[0, 0] = new Point(selectedBlocks[0, 0].X-1, selectedBlocks[0, 0].Y);
									}
									selectedBlocks[0, 1] = selectedBlocks[0, 0];
									Rectangle r = GetCellRect(selectedBlocks[0, 0]);									
									ClearSelection(g, pp);
									Region reg = new Region(new Rectangle(r.X-3, r.Y-3, r.Width+6, r.Height+6));
									// Horizontal moves refresh the column header strip above the
									// new cell instead of the row header.
									reg.Union(new Rectangle(r.X, defYOffset, r.Width, defColHeaderHeight));
									DrawFullScreen(g, reg, false);
								}
								break;
				// The right edge is iStCol + iCurColWidth.Length/2 - 3; reaching it scrolls right
				// one column.
				case Keys.Right:if(bShift)
								{
									if(selectedBlocks[0, 1].X == (iCurColWidth.Length/2)+(iStCol)-3) PerformScroll(ScrollDirection.Right, 1);
									RefreshCellsSelection(selectedBlocks[0, 0], new Point(selectedBlocks[0, 1].X+1, selectedBlocks[0, 1].Y));
								}
								else
								{
									if(selMode != ReportDesigner.SelectionMode.Cell && selMode != ReportDesigner.SelectionMode.Cells) ClearSelection(g);
									if(selMode == ReportDesigner.SelectionMode.Cells) ClearSelection(g, selectedBlocks, selectedBlocks.Length/2) ;									
									selMode =  ReportDesigner.SelectionMode.Cell;
									if(selectedBlocks[0, 0].X == (iStCol+iCurColWidth.Length/2)-3) PerformScroll(ScrollDirection.Right, 1);
									// detect if we are on another cell + complete condition
									Point pp = selectedBlocks[0, 0];
									Point pOuter = SCellProp.GetCellInd(pRowHead, pp);
									if(pOuter.X >= 0 && pRowHead[pOuter.X].rowCellsHead[pOuter.Y].iCol2 > 0)
									{
										if((pRowHead[pOuter.X].rowCellsHead[pOuter.Y].cellType & SCellProp.CellType.Combined) == SCellProp.CellType.Combined)
										{ // if was selected not from the top but from the side: recalculate pOuter for this
											pOuter = SCellProp.GetCellInd(pRowHead, new Point(pRowHead[pOuter.X].rowCellsHead[pOuter.Y].iCol2, pRowHead[pOuter.X].rowCellsHead[pOuter.Y].iRow2));
										}
										// From a merged block, Right jumps to the column after the
										// block's last column (iCol2+1).
										selectedBlocks[0, 0] = new Point(pRowHead[pOuter.X].rowCellsHead[pOuter.Y].iCol2+1, selectedBlocks[0, 0].Y);
									} 
									else
									{
										selectedBlocks[0, 0] = new Point(selectedBlocks[0, 0].X+1, selectedBlocks[0, 0].Y);
									}
									selectedBlocks[0, 1] = selectedBlocks[0, 0];
									Rectangle r = GetCellRect(selectedBlocks[0, 0]);
									ClearSelection(g, pp);
									Region reg = new Region(new Rectangle(r.X-3, r.Y-3, r.Width+6, r.Height+6));
									reg.Union(new Rectangle(r.X, defYOffset, r.Width, defColHeaderHeight));
									DrawFullScreen(g, reg, false);
								}
								break;
				// Page Up without Shift moves the anchor up one page but never above the current
				// top visible row. For example, with Y 30, iStRow 25 and a page of 17, it moves by
				// min(5,17) = 5 to row 25. With Shift, only the view scrolls.
				case Keys.Prior:if(!bShift)
								{
									ClearSelection(g) ;
									selectedBlocks[0,0].Y -= Math.Min(selectedBlocks[0,0].Y-iStRow, iCurRowHeight.Length/2-3) ;
									selectedBlocks[0,1] = selectedBlocks[0,0];
									UpdateSelection(g) ;
								}
								// After scrolling, only the column header strip above the anchor
								// column is redrawn.
								PerformScroll(ScrollDirection.Up, iCurRowHeight.Length/2-3);
								Rectangle r1 = GetCellRect(selectedBlocks[0,0]);
								r1.Location = new Point(r1.X, defYOffset);
								r1.Size = new Size(r1.Width, defColHeaderHeight);
								DrawFullScreen(g, new Region(r1), false);
								break;
				case Keys.Next:	if(!bShift)
								{
									ClearSelection(g);
									// Page Down moves the anchor a full page with no clamp, then
									// scrolls the same distance.
									selectedBlocks[0,0].Y += iCurRowHeight.Length/2-3;
									selectedBlocks[0,1] = selectedBlocks[0,0];
									UpdateSelection(g);
								}
								PerformScroll(ScrollDirection.Down, iCurRowHeight.Length/2-3);
								r1 = GetCellRect(selectedBlocks[0,0]);
								r1.Location = new Point(r1.X, defYOffset);
								r1.Size = new Size(r1.Width, defColHeaderHeight);
								DrawFullScreen(g, new Region(r1), false);
								break;
				// Delete, the Ctrl shortcuts and undo/redo delegate to the grid's own handlers;
				// Ctrl+X copies before deleting, so the clipboard receives the content before it
				// is removed.
				case Keys.Delete: OnDelKey(); break;
				case Keys.C:	if(bCtrl) CopyToClipboard();
								break;
				case Keys.V:	if(bCtrl) PasteFromClipboard();
								break;
				case Keys.X:	if(bCtrl) { CopyToClipboard(); OnDelKey(); }
								break;
				case Keys.Z:	if(bCtrl) OnUndo(null, null);
								break;
				case Keys.Y:	if(bCtrl) OnRedo(null, null);
								break;
				}
				// decide if we should pollute mainForm with ControlModifier
				if(k != Keys.ControlKey && k != Keys.ShiftKey && (System.Windows.Forms.Application.OpenForms[0] as MainForm).ProcessKey(ref m, k | (bCtrl ? Keys.Control : Keys.None) | (bShift ? Keys.Shift : Keys.None))) 
					bCtrl = false;

				// Key presses other than Shift and Ctrl are forwarded to the first open form as a
				// MainForm with the tracked modifiers merged in; when it reports the key handled,
				// bCtrl is cleared so later keys are not read as Ctrl shortcuts. The message is
				// then replaced with WM_NULL so the base call sees no keystroke.
				g.Dispose();
				m.Msg = WM_NULL;
			}
			else if(m.Msg == WM_KEYUP)
			{	// duplication of ProcessCmdKey functionality to support modifiers
				// Releasing Shift or Ctrl clears the matching flag, which ends Shift-extension and
				// Ctrl shortcuts.
				Keys k = (Keys)((int)m.WParam & 0xFFFF);
				if(k == Keys.ShiftKey) bShift = false;
				if(k == Keys.ControlKey) bCtrl = false;
				m.Msg = WM_NULL;
			}
			// Key messages reach the base implementation already turned into WM_NULL; all other
			// messages pass through unchanged.
			return base.PreProcessMessage (ref m);      
		}
		#endregion Overrides
	}
}
