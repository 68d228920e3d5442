/*
 * Stores grid cells and paints selections for the report designer. GetOrCreateCell finds or
 * inserts row and cell records in the sorted pRowHead arrays and logs new records to the undo
 * buffer; EnterAndUpdateCellData uses it to commit the in-place editor's text. GetCellRect and
 * GetSelectionRectangle turn 1-based column and row numbers into pixel rectangles, using the
 * iCurColWidth and iCurRowHeight tables of the visible area that begins at iStCol and iStRow. The
 * Select methods and ShowSelectedCell paint by filling regions with a TextureBrush made from
 * screenImg or screenInv, and UpdateSelection redraws the current selection from selMode,
 * selectedBlocks, iSelRow and iSelCol. ShowSections draws the named section tabs in the margins,
 * and ShowScrolls sets the scroll bars from endForm.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing.Printing;
using System.Drawing.Text;

namespace Configurator.Configuration.Components.PrintFormEditor
{
	public partial class ReportDesigner : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Returns the array slots (X in pRowHead, Y in that row's rowCellsHead) of the cell at
		/// 1-based column cell.X and row cell.Y. A missing row or cell record is inserted with
		/// default height, font and colours, keeping rows sorted by index and cells by iCol. Unless
		/// restore is true, each insertion is first logged with SafeBuffer. Example: rows with
		/// index 2 and 7 and cell.Y = 5 give a new record in slot 1, row 7 moves to slot 2, and the
		/// result's X is 1.
		/// </summary>
		Point  GetOrCreateCell(Point cell, bool restore)
		{
			// Coordinates are 1-based; anything below 1 yields (-1, -1) and leaves the arrays
			// unchanged.
			if(cell.X < 1 || cell.Y < 1) return new Point(-1, -1);
			int i = 0, j = 0;

			// строки
			if(pRowHead == null)
			{
				// The logged row entry carries height -1 and the new row number; nothing is logged
				// when restore is true.
				if(!restore)
				{
					SRowProp undorc = new SRowProp();
					undorc.iHeight = -1;
					undorc.index = cell.Y;
					SafeBuffer(undorc, SafeType.RowProp);
				}

				pRowHead = new SRowProp[1];
				pRowHead[i] = new SRowProp();
				pRowHead[i].index = cell.Y;
				pRowHead[i].iHeight = defRowHeight;
				pRowHead[i].rowCellsHead = null;
			}
			else
			{
				// определяем строки
				for(i = 0; i < pRowHead.Length; i++)
					if(pRowHead[i].index == cell.Y) break;

				// значит не нашли подходящей строки - надо новую вставить
				if(i == pRowHead.Length)
				{
					if(!restore)
					{
						SRowProp undorc = new SRowProp();
						undorc.iHeight = -1;
						undorc.index = cell.Y;
						SafeBuffer(undorc, SafeType.RowProp);
					}

					// The array grows by one. The appended slot is used only when the new row
					// belongs last; otherwise the shift below overwrites it.
					Array.Resize<SRowProp>(ref pRowHead, pRowHead.Length + 1);
					pRowHead[pRowHead.Length - 1] = new SRowProp();
					pRowHead[pRowHead.Length - 1].iHeight = defRowHeight;
					pRowHead[pRowHead.Length - 1].rowCellsHead = null;

					// определяем дырку куда ее воткнуть
					for(i = 0; i < pRowHead.Length; i++)
						if(cell.Y < pRowHead[i].index) break;

					// вставку надо в конец делать
					if(i == pRowHead.Length) i--;
					else
					{
						// Records from the insertion slot onward move one slot right by copying
						// contents with CopyFrom, and slot i then receives a fresh record.
						for(int j1 = pRowHead.Length - 1; j1 > i; j1--)
							pRowHead[j1].CopyFrom(pRowHead[j1 - 1]);

						pRowHead[i] = new SRowProp();
						pRowHead[i].iHeight = defRowHeight;
						pRowHead[i].rowCellsHead = null;
					}
				}

				// Runs for both a found row and a new one; for a new row this is where its index
				// is set.
				pRowHead[i].index = cell.Y;
			}

			// столбцы
			SCellProp[] rowCells = pRowHead[i].rowCellsHead;

			// The same find-or-insert is done for the cell inside the row, keyed by iCol.
			if(rowCells == null)
			{
				if(!restore)
				{
					SCellProp undorc = new SCellProp(defFont, defBkCol, defFrCol);
					undorc.bFrame = null;
					undorc.iCol = cell.X;
					undorc.iRow = cell.Y;
					SafeBuffer(undorc, SafeType.Cell);
				}

				rowCells = new SCellProp[1];
				rowCells[j] = new SCellProp(defFont, defBkCol, defFrCol);
			}
			else
			{
				// определяем столбцы
				for(j = 0; j < rowCells.Length; j++)
					if(rowCells[j].iCol == cell.X) break;

				// значит не нашли подходящего - надо новый вставить
				if(j == rowCells.Length)
				{
					if(!restore)
					{
						SCellProp undorc = new SCellProp(defFont, defBkCol, defFrCol);
						undorc.bFrame = null;
						undorc.iCol = cell.X;
						undorc.iRow = cell.Y;
						SafeBuffer(undorc, SafeType.Cell);
					}

					// Array.Resize replaces the local rowCells array, which is why the array is
					// written back into the row record further down.
					Array.Resize<SCellProp>(ref rowCells, rowCells.Length + 1);
					rowCells[rowCells.Length - 1] = new SCellProp(defFont, defBkCol, defFrCol);

					// определяем дырку куда ее воткнуть
					for(j = 0; j < rowCells.Length; j++)
						if(cell.X < rowCells[j].iCol) break;

					// вставку надо в конец делать
					if(j == rowCells.Length) j--;
					else
					{
						// Same right shift as for rows. Unlike the row branch, the target slot
						// below is replaced even when the cell is appended at the end.
						for(int k = rowCells.Length - 1; k > j; k--)
							rowCells[k].CopyFrom(rowCells[k - 1]);
					}

					rowCells[j] = new SCellProp(defFont, defBkCol, defFrCol);
					rowCells[j].cellData = null;
				}
			}

			rowCells[j].iCol = cell.X;
			rowCells[j].iRow = cell.Y;

			// Stores the possibly resized array back into the row. Clone is a shallow copy, so the
			// cell objects are shared with rowCells.
			pRowHead[i].rowCellsHead = (SCellProp[])rowCells.Clone();

			// endForm holds the furthest used row and column; when it grows, ShowScrolls widens
			// the scroll range. Example: endForm.Y = 20 and a new cell in row 25 set endForm.Y to
			// 25.
			if(endForm.Y < pRowHead[i].index)
			{
				endForm.Y = pRowHead[i].index;
				Graphics gr = this.CreateGraphics();
				ShowScrolls(gr);
				gr.Dispose();
			}
			if(endForm.X < pRowHead[i].rowCellsHead[j].iCol)
			{
				endForm.X = pRowHead[i].rowCellsHead[j].iCol;
				Graphics gr = this.CreateGraphics();
				ShowScrolls(gr);
				gr.Dispose();
			}

			// These are array slots, not cell coordinates.
			return new Point(i, j);
		}

		// save data - относительные координаты смещение на 1
		void EnterAndUpdateCellData(Point cell)
		{
			// Takes the editor's text, then disposes the editor and clears the field, so
			// newCellEdit must exist on entry.
			string newVal	= newCellEdit.Text;

			newCellEdit.Dispose(); newCellEdit = null;

			// GetCellInd gives the slots of an existing cell; a negative X means the cell has no
			// record yet.
			Point pOrg = SCellProp.GetCellInd(pRowHead, cell);

			// Nothing is stored or logged when an absent cell would receive empty text, or when
			// the stored text already equals the new text.
			if( (pOrg.X < 0 && newVal == "") ||
				(pOrg.X > 0 && new string(pRowHead[pOrg.X].rowCellsHead[pOrg.Y].cellData) == newVal)) return;

			SafeBuffer();

			// The undo list length is taken before GetOrCreateCell so the next test can tell
			// whether it logged a new row or cell.
			int undoL = 0;
			if(undoCells != null) undoL = undoCells.Length;

			Point p = GetOrCreateCell(cell, false);

			// поизошло невесть что - мы создали ячейку, а видимо это нужно по другим причинам
			if(undoCells == null || undoL == undoCells.Length)
				SafeBuffer(pRowHead[pOrg.X].rowCellsHead[pOrg.Y], SafeType.Cell);

			pRowHead[p.X].rowCellsHead[p.Y].cellData = newVal.ToCharArray();

			// The repaint area reaches 2 pixels past the cell on each side, the same margin by
			// which ShowSelectedCell's frame extends outside it.
			Rectangle rect = GetCellRect(cell);

			Graphics gr = this.CreateGraphics();
			DrawFullScreen(gr, new Region(new Rectangle(rect.X - 2, rect.Y - 2, rect.Width + 4, rect.Height + 4)), false);
			gr.Dispose();
		}

		/// <summary>
		/// Highlights the column and row header numbers over the cell or its range, then frames it.
		/// When clear is true, the header fill is grey instead of green, and the headers of
		/// selectedBlocks[0,0]'s column and row are not refilled. When cellclear is true, the frame
		/// uses screenImg instead of screenInv.
		/// </summary>
		void ShowSelectedCell(Graphics g, Point cell, bool clear, bool cellclear)
		{
			int start_col, end_col, start_row, end_row;
			Region textur = null;
			Rectangle rect = Rectangle.Empty;
			SCellProp cellProp = SCellProp.GetCellProp(pRowHead, cell);
			// When iCol2 > 0, the range from iCol/iRow to iCol2/iRow2 is framed. If the cell type
			// has the Combined flag, that range is read from the record at (iCol2, iRow2) instead.
			if(cellProp != null && cellProp.iCol2 > 0)
			{
				if( (cellProp.cellType & SCellProp.CellType.Combined) == SCellProp.CellType.Combined)
					cellProp = SCellProp.GetCellProp(pRowHead, new Point(cellProp.iCol2, cellProp.iRow2));

				rect = GetSelectionRectangle(new Point(cellProp.iCol, cellProp.iRow), new Point(cellProp.iCol2, cellProp.iRow2));
				if(rect.IsEmpty) return;
				textur = new Region(rect);
				// A range is drawn with the clip reset, while a single cell is drawn only if part
				// of it lies inside the caller's clip.
				g.ResetClip();
				start_col = cellProp.iCol;
				end_col = cellProp.iCol2;
				start_row = cellProp.iRow;
				end_row = cellProp.iRow2;
			}
			else
			{
				rect = GetCellRect(cell);
				if(rect.IsEmpty) return;
				textur = g.Clip.Clone();
				textur.Intersect(rect);
				if(textur.IsEmpty(g)) return;
				start_col = end_col = cell.X;
				start_row = end_row = cell.Y;
			}

			Rectangle hRect = Rectangle.Empty;
			// Each column in the range gets its header refilled and renumbered in the strip of
			// height defColHeaderHeight below defYOffset.
			for(int j = start_col; j <= end_col; j++)
			{
				hRect = GetCellRect(new Point(j, cell.Y));
				if(!clear)
					g.FillRectangle(new LinearGradientBrush(new Point(0, defYOffset + defColHeaderHeight), new Point(0, defYOffset), Color.FromArgb(0, 235, 0), Color.White), new Rectangle(hRect.Left + 1, defYOffset, hRect.Right - hRect.Left - 1, defColHeaderHeight));
				else if(clear && selectedBlocks[0, 0].X != j)
					g.FillRectangle(new LinearGradientBrush(new Point(0, defYOffset + defColHeaderHeight), new Point(0, defYOffset), Color.FromArgb(180, 180, 150), Color.White), new Rectangle(hRect.Left + 1, defYOffset, hRect.Right - hRect.Left - 1, defColHeaderHeight));

				StringFormat sf = new StringFormat();
				sf.Alignment = StringAlignment.Center;
				sf.LineAlignment = StringAlignment.Center;
				g.DrawString(j.ToString(), new Font(FontFamily.GenericSansSerif, 8, FontStyle.Bold), new SolidBrush(Color.Black), new RectangleF(hRect.Left + 1, defYOffset, hRect.Right - hRect.Left - 1, defColHeaderHeight), sf);
			}

			// Rows get the same treatment in the header strip of width defRowHeaderWidth right of
			// defXOffset.
			for(int i = start_row; i <= end_row; i++)
			{
				hRect = GetCellRect(new Point(cell.X, i));
				if(!clear)
					g.FillRectangle(new LinearGradientBrush(new Point(defXOffset + defRowHeaderWidth, 0), new Point(defXOffset, 0), Color.FromArgb(0, 215, 0), Color.White), new Rectangle(defXOffset + 1, hRect.Top + 1, defRowHeaderWidth, hRect.Bottom - hRect.Top - 1));
				else if(clear && selectedBlocks[0, 0].Y != i)
					g.FillRectangle(new LinearGradientBrush(new Point(defXOffset + defRowHeaderWidth, 0), new Point(defXOffset, 0), Color.FromArgb(180, 180, 150), Color.White), new Rectangle(defXOffset, hRect.Top + 1, defRowHeaderWidth, hRect.Bottom - hRect.Top - 1));

				StringFormat sf = new StringFormat();
				sf.Alignment = StringAlignment.Center;
				sf.LineAlignment = StringAlignment.Center;
				g.DrawString(i.ToString(), new Font(FontFamily.GenericSansSerif, 8, FontStyle.Bold), new SolidBrush(Color.Black), new RectangleF(defXOffset, hRect.Top + 1, defRowHeaderWidth, hRect.Bottom - hRect.Top - 1), sf);
			}

			// определимся, что заливать
			Image im;
			if(cellclear) im = screenImg;
			else im = screenInv;

			// рамка
			textur = new Region(new Rectangle(rect.X - 2, rect.Y - 2, rect.Width + 4, rect.Height + 4));
			// Outer rectangle XOR the inset rectangle leaves a band from 2 pixels outside the cell
			// to 1 pixel inside it.
			textur.Xor(new Rectangle(rect.X + 1, rect.Y + 1, rect.Width - 2, rect.Height - 2));

			// The brush tiles the image from the drawing origin, so filling copies the image's
			// pixels at the same positions into the band.
			TextureBrush tb = new TextureBrush(im);
			g.FillRegion(tb, textur);
		}

		// -2 для удобства программирования - размер в массиве datasize / 2 - 1
		Rectangle GetCellRect(Point cell)
		{
			// Each table is [n, 2]. Entry k+1 holds in column 0 the width of visible column iStCol
			// + k and in column 1 its right edge. Entry 0's column 1 is the left edge of the first
			// visible column, so n entries cover columns iStCol to iStCol + n - 2. Example: iStCol
			// = 3 and n = 5: column 5 gives left [2,1] and width [3,0], and column 7 gives
			// Rectangle.Empty.
			if(cell.X < iStCol || cell.Y < iStRow || cell.X > iCurColWidth.Length / 2 + iStCol - 2 || cell.Y > iCurRowHeight.Length / 2 + iStRow - 2) return Rectangle.Empty;
			return new Rectangle(iCurColWidth[cell.X - iStCol, 1], iCurRowHeight[cell.Y - iStRow, 1], iCurColWidth[cell.X - iStCol + 1, 0], iCurRowHeight[cell.Y - iStRow + 1, 0]);
		}

		// возвращает прямоугольник выделения по координатам
		// пустой прямоугольник - если координаты полностью вне зоны видимости
		Rectangle GetSelectionRectangle(Point stCell, Point edCell)
		{
			// lt and tp mark a selection that runs leftward or upward. The start cell then gives
			// the right or bottom edge, and the swap further down restores top-left order.
			bool lt = false;
			bool tp = false;
			if(stCell.X > edCell.X) lt = true;
			if(stCell.Y > edCell.Y) tp = true;

			Point stp = new Point();
			Point edp = new Point();

			// начало по X
			if(stCell.X < iStCol)
			{
				// If the start column is left of the view, a leftward selection lies wholly out of
				// view; otherwise it is clipped to the left edge of the cell area.
				if(lt) return Rectangle.Empty;
				stp.X = defXOffset + defRowHeaderWidth;
			}
			else if(stCell.X >= iStCol && stCell.X < iCurColWidth.Length / 2 + iStCol - 1)
			{
				// A visible start column gives its left edge, or its right edge (left edge plus
				// the next entry's width) when the selection runs leftward.
				if(!lt) stp.X = iCurColWidth[stCell.X - iStCol, 1];
				else stp.X = iCurColWidth[stCell.X - iStCol, 1] + iCurColWidth[stCell.X - iStCol + 1, 0];
			}
			else if(stCell.X > iCurColWidth.Length / 2 + iStCol - 2)
			{
				// A start beyond the last visible column is clipped to the last right edge when
				// running leftward, and is out of view otherwise.
				if(lt) stp.X = iCurColWidth[iCurColWidth.Length / 2 - 1, 1];
				else return Rectangle.Empty;
			}

			// начало по Y
			if(stCell.Y < iStRow)
			{
				// Rows follow the same three cases, with the top of the cell area at defYOffset +
				// defColHeaderHeight.
				if(tp) return Rectangle.Empty;
				stp.Y = defYOffset + defColHeaderHeight;
			}
			else if(stCell.Y >= iStRow && stCell.Y <= iCurRowHeight.Length / 2 + iStRow - 2)
			{
				if(!tp) stp.Y = iCurRowHeight[stCell.Y - iStRow, 1];
				else stp.Y = iCurRowHeight[stCell.Y - iStRow, 1] + iCurRowHeight[stCell.Y - iStRow + 1, 0];
			}
			else if(stCell.Y > iCurRowHeight.Length / 2 + iStRow - 2)
			{
				if(tp) stp.Y = iCurRowHeight[iCurRowHeight.Length / 2 - 1, 1];
				else return Rectangle.Empty;
			}

			// конец по X
			if(edCell.X < iStCol)
				{
					// The end edges mirror the start: the far edge normally, the near edge for a
					// reversed selection.
					if(!lt) return Rectangle.Empty;
					edp.X = defXOffset + defRowHeaderWidth;
				}
				else if(edCell.X >= iStCol && edCell.X <= iCurColWidth.Length / 2 + iStCol - 2)
				{
					if(lt) edp.X = iCurColWidth[edCell.X - iStCol, 1];
					else edp.X = iCurColWidth[edCell.X - iStCol, 1] + iCurColWidth[edCell.X - iStCol + 1, 0];
				}
				else if(edCell.X > iCurColWidth.Length / 2 + iStCol - 2)
				{
					if(!lt) edp.X = iCurColWidth[iCurColWidth.Length / 2 - 1, 1];
					else return Rectangle.Empty;
				}

				// конец по Y
				if(edCell.Y < iStRow)
				{
					if(!tp) return Rectangle.Empty;
					edp.Y = defYOffset + defColHeaderHeight;
				}
				else if(edCell.Y >= iStRow && edCell.Y <= iCurRowHeight.Length / 2 + iStRow - 2)
				{
					if(tp) edp.Y = iCurRowHeight[edCell.Y - iStRow, 1];
					else edp.Y = iCurRowHeight[edCell.Y - iStRow, 1] + iCurRowHeight[edCell.Y - iStRow + 1, 0];
				}
				else if(edCell.Y > iCurRowHeight.Length / 2 + iStRow - 2)
				{
					if(!tp) edp.Y = iCurRowHeight[iCurRowHeight.Length / 2 - 1, 1];
					else return Rectangle.Empty;
				}

				// перевернем
				int tmp = 0;
				// Example with iStCol = 3 and columns 3 to 6 visible: start 4 and end 2 set lt, so
				// the start gives column 4's right edge and the end clamps to the area's left
				// edge. The swap makes these the result's right and left.
				if(lt)
				{
					tmp = edp.X;
					edp.X = stp.X;
					stp.X = tmp;
				}
				if(tp)
				{
					tmp = edp.Y;
					edp.Y = stp.Y;
					stp.Y = tmp;
				}

				// Moving the left edge one pixel left widens the rectangle by one pixel.
				stp.X--;

			return new Rectangle(stp, new Size(edp.X - stp.X, edp.Y - stp.Y));
		}

		/// <summary>
		/// Paints the union of the visible rectangles of the first arrL entries of selectedBlocks,
		/// each entry a start and end cell. The fill uses screenImg when clear is true and
		/// screenInv otherwise.
		/// </summary>
		void SelectCells(Graphics g, Point[,] blocks, int arrL, bool clear)
		{
			Rectangle rect = Rectangle.Empty;

			// new Region() is infinite, so it is emptied before any block rectangles are added.
			Region textur = new Region();
			textur.MakeEmpty();
			for(int i = 0; i < arrL; i++)
			{
				rect = GetSelectionRectangle(selectedBlocks[i, 0], selectedBlocks[i, 1]);
				// Blocks that cannot be seen are left out of the union; the fill depends on
				// whether any block was visible.
				if(rect != Rectangle.Empty)
					textur.Union(rect);
			}

			if(!textur.IsEmpty(g))
			{
				// определимся, что заливать
				Image im;
				if(clear)  im = screenImg;
				else im = screenInv;

				TextureBrush tb = new TextureBrush(im);
				g.FillRegion(tb, textur);
			}
		}

		void SelectAll(Graphics g)
		{
			// Old highlighting is cleared unless the mode was Cell or Cells. The whole area
			// between the margins and the scroll bars, headers included, is then filled from
			// screenInv.
			if(selMode != SelectionMode.Cell && selMode != SelectionMode.Cells)
				ClearSelection(g);

			selMode = SelectionMode.All;
			TextureBrush tb = new TextureBrush(screenInv);
			g.FillRectangle(tb, defXOffset, defYOffset, this.Size.Width - defXOffset - defSBarSize, this.Size.Height - defYOffset - defSBarSize);
		}

		void SelectCol(int i, Graphics g, bool clear)
		{
			// Turns the absolute column into its table entry. Entry 0 is only the leading edge, so
			// visible columns are entries 1 to n - 1, and any other column returns without
			// drawing. Example: iStCol = 3 and column 5 give entry 3 and a strip from [3,1] -
			// [3,0] of width [3,0].
			i = i - iStCol + 1;
			if(i < 1 || i >= iCurColWidth.Length / 2) return;
			// Staying in Column mode keeps earlier highlights, so several columns can add up; any
			// other mode except Cell is cleared first.
			if(selMode != SelectionMode.Cell && selMode != SelectionMode.Column)
				ClearSelection(g);

			selMode = SelectionMode.Column;

			// определимся, что заливать
			Image im;
			if(clear) im = screenImg;
			else im = screenInv;

			TextureBrush tb = new TextureBrush(im);
			// The strip starts at defYOffset, so the header is included, and runs down to the
			// horizontal scroll bar.
			g.FillRectangle(tb, 
			                iCurColWidth[i, 1] - iCurColWidth[i, 0], 
			                defYOffset, 
			                iCurColWidth[i, 0], 
			                this.Size.Height - defYOffset - defSBarSize);
		}

		void SelectRow(int i, Graphics g, bool clear)
		{
			// Rows use the same entry mapping and mode rules as SelectCol.
			i = i - iStRow + 1;
			if(i < 1 || i >= iCurRowHeight.Length / 2) return;
			if(selMode != SelectionMode.Cell && selMode != SelectionMode.Row)
				ClearSelection(g);

			selMode = SelectionMode.Row;

			// определимся, что заливать
			Image im;
			if(clear) im = screenImg;
			else im = screenInv;

			TextureBrush tb = new TextureBrush(im);
			g.FillRectangle(tb, 
			                defXOffset, 
			                iCurRowHeight[i, 1] - iCurRowHeight[i, 0], 
			                this.Size.Width - defXOffset - defSBarSize, 
			                iCurRowHeight[i, 0]);
		}

		void UpdateSelection(Graphics g)
		{
			// The current-cell marker is redrawn first, then the highlighting for selMode; Cell
			// mode adds nothing more.
			ShowSelectedCell(g, selectedBlocks[0, 0], false, false);
			switch(selMode)
			{
				case SelectionMode.All: SelectAll(g); break;
				case SelectionMode.Row:
				
					for(int k = 0; k < iSelRow.Length; k++)
					{
						// Zero entries in iSelRow are skipped. Every iSelCol entry goes to
						// SelectCol, which ignores columns out of view.
						if(iSelRow[k] != 0)
							SelectRow(iSelRow[k], g, false);
					}
					break;
				case SelectionMode.Column:

					for(int k = 0; k < iSelCol.Length; k++)
						SelectCol(iSelCol[k], g, false);
					break;
				case SelectionMode.Cells:

					// selectedBlocks is [count, 2], so Length / 2 is the number of blocks.
					SelectCells(g, selectedBlocks, selectedBlocks.Length / 2, false);
					break;
			}
		}

		/// <summary>
		/// Draws dotted section boundary lines across the grid and a rounded, gradient-filled name
		/// tab in the left or top margin. invert switches red, yellow and dark red to cyan, blue
		/// and light cyan, and the margin grey from 120 to 135.
		/// </summary>
		void ShowSections(Graphics g, bool invert)
		{
			Pen p;
			if(!invert)
				p = new Pen(Color.Red);
			else p = new Pen(Color.Cyan);

			GraphicsPath gr = new GraphicsPath();

			p.DashStyle = DashStyle.Dot;
			p.Width = 2;

			// The margins are repainted before any tabs are drawn, so tabs from an earlier call
			// are covered.
			if(!invert)
			{
				g.FillRectangle(new SolidBrush(Color.FromArgb(120, 120, 120)), new Rectangle(0, 0, this.Width, defYOffset));
				g.FillRectangle(new SolidBrush(Color.FromArgb(120, 120, 120)), new Rectangle(0, 0, defXOffset, this.Height));
			}
			else
			{
				g.FillRectangle(new SolidBrush(Color.FromArgb(135, 135, 135)), new Rectangle(0, 0, this.Width, defYOffset));
				g.FillRectangle(new SolidBrush(Color.FromArgb(135, 135, 135)), new Rectangle(0, 0, defXOffset, this.Height));
			}

			// показать горизонтальные
			if(RowSect != null)
				for(int i = 0; i < RowSect.Length; i++)
				{
					int Y1 = 0;
					int Y2 = 0;
					if(RowSect[i].iStPos >= iStRow && RowSect[i].iStPos < iCurRowHeight.Length / 2 + iStRow - 1)
					{
						g.DrawLine(p, defXOffset + defRowHeaderWidth, iCurRowHeight[RowSect[i].iStPos - iStRow, 1] + 3, this.Width - defSBarSize, iCurRowHeight[RowSect[i].iStPos - iStRow, 1] + 3);
						Y1 = iCurRowHeight[RowSect[i].iStPos - iStRow, 1];
					}
					if(RowSect[i].iEdPos >= iStRow && RowSect[i].iEdPos < iCurRowHeight.Length / 2 + iStRow - 1)
					{
						g.DrawLine(p, defXOffset + defRowHeaderWidth, iCurRowHeight[RowSect[i].iEdPos - iStRow + 1, 1] - 2, this.Width - defSBarSize, iCurRowHeight[RowSect[i].iEdPos - iStRow + 1, 1] - 2);
						Y2 = iCurRowHeight[RowSect[i].iEdPos - iStRow + 1, 1];
					}
					// An end out of view leaves Y1 or Y2 at 0, and it is clamped to the top of the
					// cell area or the bottom above the scroll bar. When both ends are out of
					// view, no tab is drawn even if the section spans the whole view.
					if(Y1 != 0 && Y2 == 0) Y2 = this.Height - defSBarSize;
					else if(Y1 == 0 && Y2 != 0) Y1 = defYOffset + defColHeaderHeight;
					if((Y1 | Y2) != 0)
					{
						// The tab is built in a bitmap as tall as the section. Its path is a
						// bracket open at x = 0, with a rounded top-right corner, a right side and
						// a rounded bottom-right corner.
						Image im = new Bitmap(defXOffset - 2, Y2 - Y1 - 1);
						Graphics gr2 = Graphics.FromImage(im);
						Point[] pa = new Point[] { new Point(defXOffset, Y2), new Point(2, Y2), new Point(defXOffset, Y1) };
						gr.Reset();
						gr.StartFigure();
						gr.AddLine(0, 2, defXOffset - 15, 2);
						gr.AddArc(defXOffset - 13, 2, 10, 10, 270, 90);
						gr.AddLine(defXOffset - 3, 14, defXOffset - 3, Y2 - Y1 - 15);
						gr.AddArc(defXOffset - 13, Y2 - Y1 - 13, 10, 10, 0, 90);
						gr.AddLine(defXOffset - 15, Y2 - Y1 - 3, 0, Y2 - Y1 - 3);

						// The gradient is clipped to the path, then the outline and the vertical
						// name are drawn unclipped.
						gr2.SetClip(gr);
						
						if(!invert)
						gr2.FillRectangle(new LinearGradientBrush(new Point(0,Y1), new Point(defXOffset - 2, Y1), Color.FromArgb(255, 242, 0), Color.White), 0, 0, defXOffset - 3, Y2 - Y1 - 2);
						else gr2.FillRectangle(new LinearGradientBrush(new Point(0,Y1), new Point(defXOffset - 2, Y1), Color.FromArgb(0, 13, 255), Color.Black), 0, 0, defXOffset - 3, Y2 - Y1 - 2);

						gr2.ResetClip();
						gr2.DrawPath(new Pen(p.Color), gr);

						StringFormat sf = new StringFormat();
						sf.Alignment = StringAlignment.Center;
						sf.LineAlignment = StringAlignment.Center;
						sf.FormatFlags = StringFormatFlags.DirectionVertical | StringFormatFlags.NoWrap;
						if(!invert)
							gr2.DrawString(RowSect[i].sName, new Font("Arial", 8), Brushes.DarkRed, new RectangleF(0, 0, defXOffset - 2, Y2 - Y1 - 2), sf);
						else gr2.DrawString(RowSect[i].sName, new Font("Arial", 8), new SolidBrush(Color.FromArgb(116, 255, 255)), new RectangleF(0, 0, defXOffset - 2, Y2 - Y1 - 2), sf);

						// DrawImage with three points maps the bitmap's top-left to (defXOffset,
						// Y2), top-right to (2, Y2) and bottom-left to (defXOffset, Y1). This
						// rotates it 180 degrees, so the open side faces the grid and the rounded
						// side faces the control's edge.
						g.DrawImage(im, pa);
					}
				}

			// показать вертикальные
			if(ColSect != null)
				for(int i = 0; i < ColSect.Length; i++)
				{
					int X1 = 0;
					int X2 = 0;
					// Column sections use the same visibility and clamping rules as rows, with X1
					// and X2 taken from iCurColWidth.
					if(ColSect[i].iStPos >= iStCol && ColSect[i].iStPos < iCurColWidth.Length / 2 + iStCol - 1)
					{
						g.DrawLine(p, iCurColWidth[ColSect[i].iStPos - iStCol, 1] + 3, defYOffset + defColHeaderHeight, iCurColWidth[ColSect[i].iStPos - iStCol, 1] + 3, this.Height - defSBarSize);
						X1 = iCurColWidth[ColSect[i].iStPos - iStCol, 1];
					}
					if(ColSect[i].iEdPos >= iStCol && ColSect[i].iEdPos < iCurColWidth.Length / 2 + iStCol - 1)
					{
						g.DrawLine(p, iCurColWidth[ColSect[i].iEdPos - iStCol + 1, 1] - 2, defYOffset + defColHeaderHeight, iCurColWidth[ColSect[i].iEdPos - iStCol + 1, 1] - 2, this.Height - defSBarSize);
						X2 = iCurColWidth[ColSect[i].iEdPos - iStCol + 1, 1];
					}
					if(X1 != 0 && X2 == 0) X2 = this.Width - defSBarSize;
					else if(X1 == 0 && X2 != 0) X1 = defXOffset + defRowHeaderWidth;
					if((X1 | X2) != 0)
					{
						// Column tabs are drawn straight onto g in the top margin, with rounded
						// top corners, and g is clipped to the path while filling.
						gr.Reset();
						gr.StartFigure();
						gr.AddLine(X1 + 3, defYOffset, X1 + 3, 15);
						gr.AddArc(X1 + 3, 3, 10, 10, 180, 90);
						gr.AddLine(X1 + 15, 3, X2 - 14, 3);
						gr.AddArc(X2 - 12, 3, 10, 10, 270, 90);
						gr.AddLine(X2 - 2, 15, X2 - 2, defYOffset);
						g.SetClip(gr, CombineMode.Replace);
						if(!invert)
						g.FillRectangle(new LinearGradientBrush(new Point(X1 + 3, defYOffset), new Point(X1 + 3, 3), Color.FromArgb(255, 242, 0), Color.White), X1 + 3, 3, X2 - X1 - 5, defYOffset - 3);
						else g.FillRectangle(new LinearGradientBrush(new Point(X1 + 3, defYOffset), new Point(X1 + 3, 3), Color.FromArgb(0, 13, 255), Color.Black), X1 + 3, 3, X2 - X1 - 5, defYOffset - 3);
						// ResetClip leaves g with no clip at all, not the clip it had on entry.
						g.ResetClip();
						g.DrawPath(new Pen(p.Color), gr);
						StringFormat sf = new StringFormat();
						sf.Alignment = StringAlignment.Center;
						sf.LineAlignment = StringAlignment.Center;
						sf.FormatFlags = StringFormatFlags.NoWrap;
						if(!invert)
							g.DrawString(ColSect[i].sName, new Font("Arial", 8), Brushes.DarkRed, new RectangleF(X1, 3, X2 - X1, defYOffset - 3), sf);
						else g.DrawString(ColSect[i].sName, new Font("Arial", 8), new SolidBrush(Color.FromArgb(116, 255, 255)), new RectangleF(X1, 3, X2 - X1, defYOffset - 3), sf);
					}
				}
			gr.Dispose();
		}

		void ShowScrolls(Graphics g)
		{
			// Places the bars along the bottom and right of the cell area. Their range comes from
			// the larger of endForm and the visible extent, and g is used only to fill the corner
			// square between them.
			horSBar.Location = new Point(defXOffset, this.Height - defSBarSize);
			verSBar.Location = new Point(this.Width - defSBarSize, defYOffset);
			horSBar.Size = new Size(this.Width - defXOffset - defSBarSize, defSBarSize);
			verSBar.Size = new Size(defSBarSize, this.Height - defYOffset - defSBarSize);

			// Example: iStCol = 1, n = 12 entries and endForm.X = 40 give endOfScroll.X = max(40,
			// 10) = 40, Maximum = max(40 - 12 + 11, 1) = 39 and Value = 0.
			endOfScroll.X = Math.Max(endForm.X, iStCol + iCurColWidth.Length / 2 - 3);
			endOfScroll.Y = Math.Max(endForm.Y, iStRow + iCurRowHeight.Length / 2 - 3);

			horSBar.Maximum = Math.Max(endOfScroll.X - iCurColWidth.Length / 2 + 11, 1);
			verSBar.Maximum = Math.Max(endOfScroll.Y - iCurRowHeight.Length / 2 + 11, 1);

			// Values are 0-based: the first visible column or row minus one, never below 0.
			horSBar.Value = Math.Max(iStCol - 1, 0);
			verSBar.Value = Math.Max(iStRow - 1, 0);

			g.FillRectangle(SystemBrushes.Control, this.Width - defSBarSize, this.Height - defSBarSize, defSBarSize, defSBarSize);
		}
	}
}
