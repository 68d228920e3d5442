/*
 * Handles mouse presses on the report grid designer. It chooses a branch by button, cursor shape
 * and where the press lands: near a column or row edge while a splitter cursor shows, the corner
 * cell, a column or row header, the section bands outside the headers, or the cell area. Splitter
 * presses record the column or row being resized in ResizingCol or ResizingRow, adding a sorted
 * entry to pColHead or pRowHead when needed, and call SafeBuffer before changing an entry. Header
 * and section presses rebuild iSelCol or iSelRow, and cell presses rewrite selectedBlocks. Each
 * branch turns pixels into grid indices through the iCurColWidth and iCurRowHeight edge tables
 * offset by iStCol and iStRow, sets selMode, and repaints with a Graphics it creates and disposes
 * itself.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using Configurator.Properties;

namespace Configurator.Configuration.Components.PrintFormEditor
{
    public partial class ReportDesigner : System.Windows.Forms.UserControl
	{
		#region Event handlers:

        /// <summary>
        /// The three splitter branches each end in a return, so a press with a splitter cursor
        /// showing never reaches the selection branches below.
        /// </summary>
        private void ReportDesigner_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Each row of iCurColWidth is one on-screen slot: [i,0] is its width and [i,1] its
			// right edge in pixels, so Length / 2 is the slot count. Slot i maps to grid column i
			// + iStCol - 1, and slot 0 is skipped here.
			if ((e.Button == MouseButtons.Left) && (this.Cursor == Cursors.VSplit) && (this.Focused))
			{
				for (int i =1; i < (iCurColWidth.Length / 2); i++)
				{
					// A press counts as on the edge when X lies from 2 pixels left of the right
					// edge up to the edge itself; an edge at 120 accepts X from 118 to 120.
					if ((e.X <= iCurColWidth[i,1]) && (e.X >= iCurColWidth[i,1]-2))
					{
						// SafeBuffer is called with no argument first, then again below with the
						// column entry's prior state before anything changes.
						SafeBuffer();
						if (pColHead == null)
						{
							// No column has its own entry yet: a placeholder with width -1 and the
							// target index goes to SafeBuffer, then the list starts with one entry
							// for that column, which becomes ResizingCol.
							SColProp buffCol = new SColProp();
							buffCol.iWidth = -1;
							buffCol.index = i + iStCol - 1;
							SafeBuffer(buffCol, SafeType.ColProp);
							pColHead = new SColProp[1];
							pColHead[0] = new SColProp();
							pColHead[0].index = i+ iStCol - 1;
							ResizingCol = pColHead[0];
						}
						else
						{
							int j;
							// Look for an existing entry for this column; j equals Length when
							// there is none.
							for (j = 0; j < pColHead.Length; j++)
							{
								if (pColHead[j].index == i + iStCol - 1)
									break;
							}
							if (j == pColHead.Length)
							{
								// A new column entry is needed: the same width -1 placeholder goes
								// to SafeBuffer before the array grows by one slot.
								SColProp buffCol = new SColProp();
								buffCol.iWidth = -1;
								buffCol.index = i + iStCol - 1;
								SafeBuffer(buffCol, SafeType.ColProp);

								Array.Resize<SColProp>(ref pColHead, pColHead.Length + 1);
								pColHead[pColHead.Length - 1] = new SColProp();

								// pColHead stays sorted by index. j becomes the first slot whose
								// index exceeds the new column, entries from j on shift one slot
								// right through CopyFrom, and slot j gets a fresh entry. Example:
								// indices [2, 5] and column 4 give j = 1; the shift yields [2, 5,
								// 5], and slot 1 then takes 4, giving [2, 4, 5].
								for (j = 0; j < pColHead.Length; j++)
								{
									if (i + iStCol - 1 < pColHead[j].index)
										break;
								}

								// No larger index exists, so the appended last slot takes the
								// column and the handler returns at once.
								if (j == pColHead.Length)
								{
									pColHead[j - 1].index = i + iStCol - 1;
									ResizingCol = pColHead[j - 1];
									return;
								}
								else
								{
									for (int k = pColHead.Length - 1; k > j; k--)
									{
										pColHead[k].CopyFrom(pColHead[k - 1]);
									}
									pColHead[j] = new SColProp();
								}
							}
							else
							{
								// The entry already exists, so its current state goes to
								// SafeBuffer before it is resized.
								SafeBuffer(pColHead[j], SafeType.ColProp);
							}
							pColHead[j].index = i + iStCol - 1;
							ResizingCol = pColHead[j];
						}
						break;
					}
				}
				// Returns even when no edge matched, so the press never falls through to selection
				// handling.
				return;
			}
			else if ((e.Button == MouseButtons.Left) && (this.Cursor == Cursors.HSplit) && (this.Focused))
			{
				// Mirrors the column case on iCurRowHeight, where [j,0] is the height and [j,1]
				// the bottom edge, with pRowHead and ResizingRow.
				for (int i =1; i < (iCurRowHeight.Length / 2); i++)
				{
					if ((e.Y <= iCurRowHeight[i,1]) && ( e.Y >= iCurRowHeight[i,1]-2))
					{
						SafeBuffer();
						if (pRowHead == null)
						{
							SRowProp buffRow = new SRowProp();
							buffRow.iHeight = -1;
							buffRow.index = i + iStRow - 1;
							SafeBuffer(buffRow, SafeType.RowProp);

							pRowHead = new SRowProp[1];
							pRowHead[0] = new SRowProp();
							pRowHead[0].index = i + iStRow - 1;
							// Row entries also carry a cell list, which starts out null.
							pRowHead[0].rowCellsHead = null;

							ResizingRow = pRowHead[0];
						}
						else
						{
							int j;
							for (j = 0; j < pRowHead.Length; j++)
							{
								if (pRowHead[j].index == i+iStRow-1)
									break;
							}

							if (j == pRowHead.Length)
							{
								SRowProp buffRow = new SRowProp();
								buffRow.iHeight = -1;
								buffRow.index = i + iStRow - 1;
								SafeBuffer(buffRow, SafeType.RowProp);

								Array.Resize<SRowProp>(ref pRowHead, pRowHead.Length+1);
								pRowHead[pRowHead.Length-1] = new SRowProp();
								pRowHead[pRowHead.Length-1].rowCellsHead = null;

								// The same sorted insertion as for columns keeps pRowHead ordered
								// by index.
								for (j = 0; j < pRowHead.Length; j++)
								{
									if (i + iStRow - 1 < pRowHead[j].index)
										break;
								}

								if (j == pRowHead.Length)
								{
									pRowHead[j - 1].index = i + iStRow - 1;
									ResizingRow = pRowHead[j - 1];
									return;
								}
								else
								{
									for (int k = pRowHead.Length - 1; k > j; k--)
									{
										pRowHead[k].CopyFrom(pRowHead[k - 1]);
									}
									pRowHead[j] = new SRowProp();
								}
							}
							else
							{
								SafeBuffer(pRowHead[j], SafeType.RowProp);
							}
							pRowHead[j].index = i + iStRow - 1;
							ResizingRow = pRowHead[j];
						}
						break;
					}
				}
				return;
			}
				// Reset the splitter cursor on right button.
			else if ((e.Button == MouseButtons.Right)
				&& ((this.Cursor == Cursors.HSplit) || (this.Cursor == Cursors.VSplit)))
			{
				this.Cursor = Cursors.Arrow;
				return;
			}
			
				// Left mouse button clicked in the top-left empty cell.
			if ((e.Button == MouseButtons.Left) 
				&& (e.X >= defXOffset) && (e.Y >= defYOffset) 
				&& (e.X < defXOffset + defRowHeaderWidth) && (e.Y < (defYOffset + defColHeaderHeight) ) 
				&& (this.Focused))
			{
				// With selMode None a left press on the corner does nothing; otherwise the whole
				// grid is selected.
				if (selMode == SelectionMode.None) return;
				{
					Graphics g = this.CreateGraphics();
					SelectAll(g);
					g.Dispose();
				}
			}
				// Select all unconditionaly.
			else if ((e.Button == MouseButtons.Right)
				&& ((e.X >= defXOffset) && (e.Y >= defYOffset) 
				&& (e.X < defXOffset + defRowHeaderWidth) && (e.Y < (defYOffset + defColHeaderHeight)) 
				&& (this.Focused))
				&& (selMode != SelectionMode.None))
			{
				{
					// ClearSelection runs first so the whole-grid selection replaces the old one.
					// With selMode None this branch is skipped, and the press reaches the column
					// header branch, whose vertical band contains the corner.
					Graphics g = this.CreateGraphics();
					ClearSelection(g);
					SelectAll(g);
					g.Dispose();
				}
			}
				// Right mouse button clicked on one of the column headers.
			else if ((e.Button == MouseButtons.Right)
				&& ((e.Y >= defYOffset) && (e.Y < (defYOffset + defColHeaderHeight) )
				&& (this.Focused)))
			{
				// Column and row headers share headContextMenu, so each press resets its icons and
				// the text of item 6 to the column variants.
				ContextMenuStrip = headContextMenu;
				headContextMenu.Items[3].Image = Configurator.Properties.Resources.PrintFormDesigner_colSect;
				headContextMenu.Items[4].Image = Configurator.Properties.Resources.PrintFormDesigner_colSectE;
				headContextMenu.Items[0].Image = Configurator.Properties.Resources.insCol;
				headContextMenu.Items[1].Image = Configurator.Properties.Resources.PrintFormDesigner_delCol;
				headContextMenu.Items[6].Image = Configurator.Properties.Resources.PrintFormDesigner_colSize;
				headContextMenu.Items[6].Text = "Width";

				Graphics g = this.CreateGraphics();
				int iClickedCol=0;
				// Finds the first slot whose right edge lies past X; adding iStCol - 1 turns it
				// into a column index. Example: with iStCol 3, X left of slot 2's edge gives
				// column 4. Past the last edge the slot count itself is used.
				for (iClickedCol = 0; iClickedCol < (iCurColWidth.Length / 2); iClickedCol++)
				{
					if (e.X < iCurColWidth[iClickedCol,1])
					{
						break;
					}
				}
				 
				 iClickedCol += iStCol - 1;
				 // The selection is kept when the column already lies inside it, so the menu acts
				 // on the whole span. The check reads iSelCol[0] as the highest index and the last
				 // element as the lowest, matching the descending order the section branches
				 // write.
				 if ((selMode != SelectionMode.Column) 
						 ||	((selMode == SelectionMode.Column)
						&& ((iClickedCol > iSelCol[0]) || (iClickedCol < iSelCol[iSelCol.Length-1]))))
				{
					ClearSelection(g);
					selMode = SelectionMode.Cell;
					DrawFullScreen(g, g.Clip, false);

					// GetColCorrection returns the columns a combined cell ties to the clicked
					// one, or null; a non-null result selects that whole span.
					int[] iIndex = combiCells.GetColCorrection(iClickedCol);
					if (iIndex == null) 
					{
						iSelCol = new int[1];
						iSelCol[0] = iClickedCol;
						SelectCol(iSelCol[0], g, false);
					}
					else
					{
						iSelCol = (int[])iIndex.Clone();

						for (int i=0; i<iSelCol.Length; i++)
						{
							SelectCol(iSelCol[i], g, false);
						}
					}
				}

				g.Dispose();
			}
				// Left mouse button clicked on one of the column headers.
			else if ((e.Button == MouseButtons.Left) 
				&& (e.Y >= defYOffset) && (e.Y < (defYOffset + defColHeaderHeight) )
				&& (this.Focused))
			{
				Graphics g = this.CreateGraphics();
				int iClickedCol;
				for (iClickedCol=0; iClickedCol < (iCurColWidth.Length / 2); iClickedCol++)
				{
					if (e.X < iCurColWidth[iClickedCol,1])
					{
						break;
					}
				}
				iClickedCol += iStCol - 1;

				// With Ctrl held, new columns are appended to iSelCol instead of replacing it.
				if (bCtrl)
				{
					int[] iNew = combiCells.GetColCorrection(iClickedCol);

					if (iNew == null)
					{
						// Two slots are appended: a 0 followed by the clicked column. The
						// combined-cell paths append the same pair after the span's columns.
						Array.Resize<int>(ref iSelCol, iSelCol.Length+2);

						iSelCol[iSelCol.Length-2] = 0;
						iSelCol[iSelCol.Length-1] = iClickedCol;

						SelectCol(iSelCol[iSelCol.Length-1], g, false);
					}
						else
					{
						int olditem = iSelCol.Length;
						Array.Resize<int>(ref iSelCol, iSelCol.Length+iNew.Length);
						for (int i =olditem; i < iSelCol.Length; i++)
						{
							iSelCol[i] = iNew[i-olditem];
							SelectCol(iSelCol[i], g, false);
						}
						// For reserve:
						Array.Resize<int>(ref iSelCol, iSelCol.Length+2);
						iSelCol[iSelCol.Length-2] = 0;
						iSelCol[iSelCol.Length-1] = iClickedCol;
					}
				}
				else
				{
					// Without Ctrl, only a previous column selection is cleared here before
					// iSelCol is replaced.
					if (selMode == SelectionMode.Column)
					{
						ClearSelection(g);
					}

					int[] iNew = combiCells.GetColCorrection(iClickedCol);

					if (iNew == null) 
					{
						iSelCol = new int[1];
						iSelCol[0] = iClickedCol;
						SelectCol(iSelCol[0], g, false);
					}
						else
					{
						iSelCol = (int[])iNew.Clone();

						for (int i = 0; i < iSelCol.Length; i++)
						{
							SelectCol(iSelCol[i], g, false);
						}
						// For reserve:
						Array.Resize<int>(ref iSelCol, iSelCol.Length+2);
						iSelCol[iSelCol.Length-2] = 0;
						iSelCol[iSelCol.Length-1] = iClickedCol;
					}
				}

				g.Dispose();
			}
				// Select column headder.
			else if (((e.Button == MouseButtons.Left) || (e.Button == MouseButtons.Right))
				&& (e.Y < defYOffset) && (this.Focused))
			{
				#region check

				// The band above the column headers holds sections, each spanning columns iStPos
				// to iEdPos. A section's pixel extent comes from the cell rectangles of its first
				// and last columns in the top visible row.
				for (int i = 0; i < ColSect.Length; i++)
				{
					Rectangle rct1 = GetCellRect(new Point(ColSect[i].iStPos, iStRow));

					Rectangle rct2 = GetCellRect(new Point(ColSect[i].iEdPos, iStRow));
					if ((e.X >= rct1.Left) && (e.X <= rct2.Right))
					{
						Graphics g = CreateGraphics();

						if ((bCtrl) && (selMode == SelectionMode.Column))
						{
							bool bAdd = false;
							// Ctrl with a column selection adds each section column not yet
							// listed, walking down from iEdPos. The strip from the header top to
							// above the scrollbar is repainted only when something was added.
							for (int j = 0; j <= ColSect[i].iEdPos - ColSect[i].iStPos; j++)
							{
								if (Array.IndexOf(iSelCol, ColSect[i].iEdPos - j) < 0)
								{
									Array.Resize<int>(ref iSelCol, iSelCol.Length + 1);
									iSelCol[iSelCol.Length - 1] = ColSect[i].iEdPos - j;

									bAdd = true;
								}
							}

							selMode = SelectionMode.Column;

							if (bAdd)
							{
								DrawFullScreen(g, new Region(new Rectangle(
									rct1.Left, defYOffset,
									rct2.Right - rct1.Left, this.Height - defYOffset - defSBarSize)),
									false);
							}
						}
						else if ((iSelCol == null) || (iSelCol[0] != ColSect[i].iEdPos))
						{
							// A new selection is made unless iSelCol already starts with this
							// section's end column, so a repeated press on the same section leaves
							// it as is.
							if ((selMode == SelectionMode.Column) || (selMode == SelectionMode.Row)) ClearSelection(g);

							// Columns are stored in descending order: a section from 2 to 4 gives
							// iSelCol [4, 3, 2].
							iSelCol = new int[ColSect[i].iEdPos - ColSect[i].iStPos + 1];
							for (int j = 0; j < iSelCol.Length; j++)
							{
								iSelCol[j] = ColSect[i].iEdPos - j;
							}

							selMode = SelectionMode.Column;

							DrawFullScreen(g, new Region(new Rectangle(
								rct1.Left, defYOffset,
								rct2.Right - rct1.Left, this.Height - defYOffset - defSBarSize)),
								false);
						}

						// bSelSect is set whenever the press lands in a section, even if the
						// selection did not change.
						bSelSect = true;

						g.Dispose();

						break;
					}
				}
				// Returns after the scan, including when no section contains X.
				return;

				#endregion
			}
				// Right mouse button clicked on one of the row headers.
			else if ((e.Button == MouseButtons.Right)
				&& (((e.X >= defXOffset) && (e.X < (defXOffset + defRowHeaderWidth) )) && (this.Focused)))
			{
				// Row variant of the shared header menu, with Height as the text of item 6.
				ContextMenuStrip = headContextMenu;
				headContextMenu.Items[3].Image = Configurator.Properties.Resources.PrintFormDesigner_rowSect;
				headContextMenu.Items[4].Image = Configurator.Properties.Resources.PrintFormDesigner_rowSectE;
				headContextMenu.Items[0].Image = Configurator.Properties.Resources.insRow;
				headContextMenu.Items[1].Image = Configurator.Properties.Resources.PrintFormDesigner_delRow;
				headContextMenu.Items[6].Image = Configurator.Properties.Resources.PrintFormDesigner_rowSize;
				headContextMenu.Items[6].Text = "Height";

				Graphics g = this.CreateGraphics();
				int iClickedRow=0;
				for (iClickedRow=0; iClickedRow < (iCurRowHeight.Length / 2); iClickedRow++)
				{
					if (e.Y < iCurRowHeight[iClickedRow,1])
					{
						break;
					}
				}
				iClickedRow += iStRow - 1;
 
				// As for columns, a press inside the selected row span keeps the selection for the
				// context menu.
				if ((selMode != SelectionMode.Row) 
						||	((selMode == SelectionMode.Row)
						         && ( (iClickedRow>iSelRow[0]) || (iClickedRow < iSelRow[iSelRow.Length-1]) )))
				{
					ClearSelection(g);
					selMode = SelectionMode.Cell;
					DrawFullScreen(g, g.Clip, false);

					int[] iIndex = combiCells.GetRowCorrection(iClickedRow);
					if (iIndex == null)
					{
						iSelRow = new int[1];
						iSelRow[0] = iClickedRow;
						SelectRow(iSelRow[0], g, false);
					}
					else
					{
						iSelRow = (int[])iIndex.Clone();
						for (int i=0; i<iSelRow.Length; i++)
						{
							SelectRow(iSelRow[i], g, false);
						}
					}
				}
					
				g.Dispose();
			}
				// Left mouse button clicked on one of the row headers.
			else if ((e.Button == MouseButtons.Left) 
				&& ((e.X >= defXOffset) && (e.X < (defXOffset + defRowHeaderWidth) )) && (this.Focused))
			{
				Graphics g = this.CreateGraphics();
				int iClickedRow;
				for (iClickedRow=0; iClickedRow < (iCurRowHeight.Length / 2); iClickedRow++)
				{
					if (e.Y < iCurRowHeight[iClickedRow,1])
					{
						break;
					}
				}
				iClickedRow += iStRow - 1;

				// Ctrl row selection mirrors the column logic, including the 0 and clicked-row
				// pair appended after the new entries.
				if (bCtrl)
				{
					int[] iNew = (int[])combiCells.GetRowCorrection(iClickedRow);

					if (iNew == null)
					{
						Array.Resize<int>(ref iSelRow, iSelRow.Length + 2);

						iSelRow[iSelRow.Length-2] = 0;
						iSelRow[iSelRow.Length-1] = iClickedRow;

						SelectRow(iSelRow[iSelRow.Length-1], g, false);
					}
						else
					{
						int olditem = iSelRow.Length;
						Array.Resize<int>(ref iSelRow, iSelRow.Length+iNew.Length);
						for (int i =olditem; i < iSelRow.Length; i++)
						{
							iSelRow[i] = iNew[i-olditem];
							SelectRow(iSelRow[i], g, false);
						}
						// For reserve:
						Array.Resize<int>(ref iSelRow, iSelRow.Length+2);
						iSelRow[iSelRow.Length-2] = 0;
						iSelRow[iSelRow.Length-1] = iClickedRow;
					}
				}
				else
				{
					if (selMode == SelectionMode.Row)
					{
						ClearSelection(g);
					}

					int[] iNew = (int[])combiCells.GetRowCorrection(iClickedRow);
					if (iNew == null)
					{
						iSelRow = new int[1];
						iSelRow[0] = iClickedRow;
						SelectRow(iSelRow[0], g, false);
					}
						else
					{
						iSelRow = (int[])iNew.Clone();

						for (int i = 0; i < iSelRow.Length; i++)
						{
							SelectRow(iSelRow[i], g, false);
						}

						// For reserve:
						Array.Resize<int>(ref iSelRow, iSelRow.Length+2);
						iSelRow[iSelRow.Length-2] = 0;
						iSelRow[iSelRow.Length-1] = iClickedRow;
					}
				}

				g.Dispose();
			}
				// Select row headder.
			else if (((e.Button == MouseButtons.Left) || (e.Button == MouseButtons.Right)) 
				&& (e.X < defXOffset) && (this.Focused))
			{
				// Row sections measure their vertical extent in the first visible column; the rest
				// mirrors column sections.
				for (int i = 0; i < RowSect.Length; i++)
				{
					Rectangle rct1 = GetCellRect(new Point(iStCol, RowSect[i].iStPos));
					Rectangle rct2 = GetCellRect(new Point(iStCol, RowSect[i].iEdPos));
					if ((e.Y >= rct1.Top) && (e.Y <= rct2.Bottom))
					{
						Graphics g = this.CreateGraphics();

						if ((bCtrl) && (selMode == SelectionMode.Row))
						{
							bool bAdd = false;
							for (int j = 0; j <= RowSect[i].iEdPos - RowSect[i].iStPos; j++)
							{
								if (Array.IndexOf(iSelRow, RowSect[i].iEdPos - j) < 0)
								{
									Array.Resize<int>(ref iSelRow, iSelRow.Length + 1);
									iSelRow[iSelRow.Length - 1] = RowSect[i].iEdPos - j;

									bAdd = true;
								}
							}

							selMode = SelectionMode.Row;

							if (bAdd)
							{
								DrawFullScreen(g, new Region(new Rectangle(
									defXOffset, rct1.Top,
									this.Width - defXOffset - defSBarSize, rct2.Bottom - rct1.Top)),
									false);
							}
						}
						else if ((iSelRow == null) || (iSelRow[0] != RowSect[i].iEdPos))
						{
							if ((selMode == SelectionMode.Row) || (selMode == SelectionMode.Column)) ClearSelection(g);

							iSelRow = new int[RowSect[i].iEdPos - RowSect[i].iStPos + 1];
							for (int j = 0; j < iSelRow.Length; j++)
							{
								// Rows are stored in descending order too: a section from 5 to 7
								// yields [7, 6, 5].
								iSelRow[j] = RowSect[i].iEdPos - j;
							}

							selMode = SelectionMode.Row;

							DrawFullScreen(g, new Region(new Rectangle(
								defXOffset, rct1.Top,
								this.Width - defXOffset - defSBarSize, rct2.Bottom - rct1.Top)),
								false);
						}

						bSelSect = true;

						g.Dispose();

						break;
					}
				}
				return;
			}
				// Set selection cells.
			else if ((e.Button == MouseButtons.Left) || (e.Button == MouseButtons.Right))
			{
				// Only presses inside the cell area, left of and above the scrollbars, change the
				// cell selection.
				if ((e.X >= defXOffset) && (e.Y >= defYOffset) && (e.X < this.Width - defSBarSize) && (e.Y < this.Height - defSBarSize))
				{
					Graphics g = this.CreateGraphics();

					if (!bCtrl)
					{
						// An open cell editor is committed for the current anchor cell before the
						// selection moves.
						if (newCellEdit != null)
						{
							EnterAndUpdateCellData(selectedBlocks[0, 0]);
						}

						// A right press outside single-cell mode keeps the existing selection and
						// exits, so the context menu applies to it.
						if ((selMode != SelectionMode.Cell) && (e.Button == MouseButtons.Right)) { g.Dispose(); return; }
						if ((selMode != SelectionMode.Cell) && (selMode != SelectionMode.Cells)) ClearSelection(g);
						// selectedBlocks holds one pair of corner points per block, so Length / 2
						// is the block count; a multi-block selection is erased block by block.
						if (selMode == SelectionMode.Cells) ClearSelection(g, selectedBlocks, selectedBlocks.Length / 2);

						selMode = SelectionMode.Cell;
						if (propDlg != null)
							propDlg.CellSelection(selMode);

						// The previous anchor is saved so that only that cell is erased once the
						// new one is found.
						Point ptOfSave = new Point(selectedBlocks[0, 0].X, selectedBlocks[0, 0].Y);

						int i;
						// Both corners of block 0 become the clicked cell: slot index plus iStCol
						// - 1 and iStRow - 1.
						for (i=0; i < iCurColWidth.Length / 2; i++)
						{
							if (e.X < iCurColWidth[i,1])
							{
								selectedBlocks[0,0].X = iStCol+i-1;
								selectedBlocks[0,1].X = iStCol+i-1;
								break;
							}
						}

						int j;
						for (j=0; j < iCurRowHeight.Length / 2; j++)
						{
							if (e.Y < iCurRowHeight[j,1])
							{
								selectedBlocks[0,0].Y = iStRow+j-1;
								selectedBlocks[0,1].Y = iStRow+j-1;
								break;
							}
						}

						// When the clicked cell is part of a combined cell, the handler follows
						// its iCol2 and iRow2 to another cell property, whose iCol and iRow become
						// the anchor.
						SCellProp buffCella = SCellProp.GetCellProp(pRowHead, selectedBlocks[0,0]);
						if ((buffCella != null) 
							&& ((buffCella.cellType & SCellProp.CellType.Combined) == SCellProp.CellType.Combined))
						{
							buffCella = SCellProp.GetCellProp(pRowHead, new Point(buffCella.iCol2, buffCella.iRow2));
							selectedBlocks[0,1].X = selectedBlocks[0,0].X = buffCella.iCol;
							selectedBlocks[0,1].Y = selectedBlocks[0,0].Y = buffCella.iRow;
						}

						ClearSelection(g, ptOfSave);
						Region rEvent;
						// With a combined extent, the repaint covers its selection rectangle grown
						// by 3 pixels on each side, plus the matching strips of both headers, and
						// menu item 5 reads Uncombine.
						if ((buffCella != null) && (buffCella.iCol2 > 0))
						{
							Rectangle rBuff = GetSelectionRectangle(new Point(buffCella.iCol, buffCella.iRow), 
								new Point(buffCella.iCol2, buffCella.iRow2));
							rEvent = new Region(new Rectangle(rBuff.X - 3, rBuff.Y - 3, rBuff.Width + 6, rBuff.Height + 6));
							rEvent.Union(new Rectangle(rBuff.X, defYOffset, rBuff.Width, defColHeaderHeight));
							rEvent.Union(new Rectangle(defXOffset, rBuff.Y, defRowHeaderWidth, rBuff.Height));

							cellContextMenu.Items[5].Text = "Uncombine";
						}
						else
						{
							// Otherwise the same shape is built from slots i and j, with the left
							// edge as the right edge minus the width. Example: edge 150 and width
							// 50 give x 97 and a width of 56.
							rEvent = new Region(
								new Rectangle(
									iCurColWidth[i,1] - iCurColWidth[i,0] 
									- 3, 
									iCurRowHeight[j,1] - iCurRowHeight[j,0] 
									- 3, 
									iCurColWidth[i,0] + 6, 
									iCurRowHeight[j,0] + 6));
							rEvent.Union(new Rectangle(
								iCurColWidth[i,1] - iCurColWidth[i,0], 
								defYOffset, 
								iCurColWidth[i,0], 
								defColHeaderHeight));
							rEvent.Union(new Rectangle(
								defXOffset, 
								iCurRowHeight[j,1] - iCurRowHeight[j,0], 
								defRowHeaderWidth, 
								iCurRowHeight[j,0]));
						}
						DrawFullScreen(g, rEvent, false);
					}
					else
					{
						// With Ctrl, a right press is ignored and a left press adds a one-cell
						// block.
						if (e.Button == MouseButtons.Right) { g.Dispose(); return; }

						int i;
						for (i=0; i < iCurColWidth.Length / 2; i++)
						{
							if (e.X < iCurColWidth[i,1])
							{
								break;
							}
						}
						i += iStCol - 1;
						int j;
						for (j=0; j < iCurRowHeight.Length / 2; j++)
						{
							if (e.Y < iCurRowHeight[j,1]) 
							{
								break;
							}
						}
						j += iStRow - 1;

						// selectedBlocks grows by one row: existing blocks are copied, and both
						// corners of the new block are the clicked cell.
						Point[,] pNew = new Point[selectedBlocks.Length/2+1,2];
						for(int k=0; k < selectedBlocks.Length / 2; k++)
						{
							pNew[k,0] = selectedBlocks[k,0];
							pNew[k,1] = selectedBlocks[k,1];
						}

						pNew[selectedBlocks.Length/2, 0] = new Point(i, j);
						pNew[selectedBlocks.Length/2, 1] = new Point(i, j);

						selectedBlocks = (Point[,])pNew.Clone();

						// Cells mode marks several separate blocks, and RefreshCellsSelection is
						// then called to redraw them.
						selMode = SelectionMode.Cells;

						RefreshCellsSelection();

					}
					g.Dispose();
				}
			}
		}
		#endregion
	}
}
