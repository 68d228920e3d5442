/*
 * Copies and pastes parts of a report grid through the clipboard in three custom formats: whole
 * rows ("PrnFrmRow"), whole columns ("PrnFrmCol") and cell blocks ("PrnFrmCell"). Copying reads
 * the row headers in pRowHead, each holding its cells in rowCellsHead, plus the column headers in
 * pColHead. It flattens the selected part into a ClipCell array whose defX/defY are offsets from a
 * base row, column or corner. Pasting takes the first format found, adds those offsets to the
 * first selected block, and finds or creates the target cells and headers. Before each change it
 * records the prior state through SafeBuffer, then repaints the affected area. Cutting is handed
 * to OnCut.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using Configurator.Utils;

namespace Configurator.Configuration.Components.PrintFormEditor {
    public partial class ReportDesigner : UserControl {

        #region Copy-paste functions

        // Copies cell (group of cells) to clipboard
        public void CopyToClipboard() {
            // The selection mode picks which of the three formats is written. Each branch writes
            // nothing when it collected no entries, so the clipboard keeps its old content.
            switch (selMode) {
                case SelectionMode.Row:

                    /*** Copy row to clipboard  ***/
                    if (pRowHead != null && iSelRow.Length > 0) {
                        // Sort non-decrease row index in table in iSelRow
                        bool bRepeat = true;
                        int iIndTmp = 0;
                        // In-place bubble sort, so the caller's iSelRow is reordered as a side
                        // effect. Afterwards iSelRow[0] is the smallest selected row, which serves
                        // as the base for every defY.
                        while (bRepeat) {
                            bRepeat = false;
                            for (int r = 0; r < iSelRow.Length - 1; r++) {
                                if (iSelRow[r] > iSelRow[r + 1]) {
                                    iIndTmp = iSelRow[r];
                                    iSelRow[r] = iSelRow[r + 1];
                                    iSelRow[r + 1] = iIndTmp;
                                    bRepeat = true;
                                }
                            }
                        }

                        // iIndTmp now marks where the header scan resumes for the next selected
                        // row. This only finds later rows if pRowHead is ordered by index. A
                        // selected row with no header in pRowHead produces no entry at all.
                        iIndTmp = 0;
                        ClipCell[] cpRow = new ClipCell[0];

                        // copy row by row
                        for (int r = 0; r < iSelRow.Length; r++) {
                            // Linear search for the header of the current selected row, starting
                            // from the last match because both lists are ascending.
                            for (int c = iIndTmp; c < pRowHead.Length; c++) {
                                if (pRowHead[c].index == iSelRow[r]) {
                                    // copy cells
                                    if (pRowHead[c].rowCellsHead != null) {
                                        for (int i = 0; i < pRowHead[c].rowCellsHead.Length; i++) {
                                            Array.Resize(ref cpRow, cpRow.Length + 1);
                                            cpRow[cpRow.Length - 1] = new ClipCell();
                                            // Rows are stored relative to the first selected row,
                                            // but columns stay absolute. For example, rows 5 and 7
                                            // give defY 0 and 2, so pasting at row 10 fills rows
                                            // 10 and 12 in their original columns.
                                            cpRow[cpRow.Length - 1].defY = pRowHead[c].index - iSelRow[0];
                                            cpRow[cpRow.Length - 1].defX = pRowHead[c].rowCellsHead[i].iCol;
                                            cpRow[cpRow.Length - 1].CopyFromCell(pRowHead[c].rowCellsHead[i]);
                                            // Every cell repeats its row's height and background
                                            // colour, because the row paste uses these values to
                                            // restore the row's properties.
                                            cpRow[cpRow.Length - 1].iHeight = pRowHead[c].iHeight;
                                            cpRow[cpRow.Length - 1].rowCol = pRowHead[c].bkCol;
                                        }
                                    }
                                    else {// empty row
                                        // A header with no cells still yields one entry, marked
                                        // with defX -1. The row paste treats that marker as "set
                                        // row properties only, create no cell".
                                        Array.Resize(ref cpRow, cpRow.Length + 1);
                                        cpRow[cpRow.Length - 1] = new ClipCell();
                                        cpRow[cpRow.Length - 1].defY = pRowHead[c].index - iSelRow[0];
                                        cpRow[cpRow.Length - 1].defX = -1;
                                        cpRow[cpRow.Length - 1].iHeight = pRowHead[c].iHeight;
                                        cpRow[cpRow.Length - 1].rowCol = pRowHead[c].bkCol;
                                    }

                                    // Remember the matched header so the next, larger row index is
                                    // searched from here on.
                                    iIndTmp = c;
                                    break;
                                }
                            }
                        }
                        if (cpRow.Length > 0) {
                            // GetFormat registers the custom format name if it is new. The whole
                            // ClipCell array is put on the clipboard as the data of that format.
                            ClipboardHelper.CopyDataToClipboard(new DataObject(DataFormats.GetFormat("PrnFrmRow").Name, cpRow));
                            return;
                        }
                    }
                    break;

                // Column copy mirrors the row copy, with the roles swapped: defX is relative to
                // the first selected column and defY keeps the absolute row.
                case SelectionMode.Column:

                    /*** Copy column to clipboard  ***/
                    if (iSelCol != null) {
                        ClipCell[] cpCol = new ClipCell[0];

                        // Sort non-decrease column indexes in table in iSelCol
                        bool bRepeat = true;
                        int iIndTmp = 0;
                        // Same in-place sort as for rows, so iSelCol[0] becomes the smallest
                        // column and the base for defX.
                        while (bRepeat) {
                            bRepeat = false;
                            for (int c = 0; c < iSelCol.Length - 1; c++) {
                                if (iSelCol[c] > iSelCol[c + 1]) {
                                    iIndTmp = iSelCol[c];
                                    iSelCol[c] = iSelCol[c + 1];
                                    iSelCol[c + 1] = iIndTmp;
                                    bRepeat = true;
                                }
                            }
                        }
                        int r;
                        SColProp col = null;
                        // copy column by column
                        for (int c = 0; c < iSelCol.Length; c++) {
                            // col is reset for each selected column, so a column without a header
                            // never inherits the previous column's width or colour.
                            col = null;
                            if (pColHead != null) {
                                // search a column header
                                for (r = 0; r < pColHead.Length; r++) {
                                    // r equal to pColHead.Length after this loop means no header
                                    // exists for the column, and col stays null.
                                    if (pColHead[r].index == iSelCol[c]) {
                                        break;
                                    }
                                }
                                if (r < pColHead.Length) {
                                    col = new SColProp();
                                    // The header is copied into a separate SColProp, and only its
                                    // width and colour are put into the entries.
                                    col.CopyFrom(pColHead[r]);
                                }
                            }

                            // bRepeat is reused here as a "found at least one cell in this column"
                            // flag.
                            bRepeat = false;
                            // copy cells
                            if (pRowHead != null) {
                                // Each selected column scans every cell of every row, so this
                                // branch costs about rows × cells per selected column.
                                for (int trc = 0; trc < pRowHead.Length; trc++) {
                                    if (pRowHead[trc].rowCellsHead != null) {
                                        for (int tcc = 0; tcc < pRowHead[trc].rowCellsHead.Length; tcc++) {
                                            if (pRowHead[trc].rowCellsHead[tcc].iCol == iSelCol[c]) {
                                                Array.Resize(ref cpCol, cpCol.Length + 1);
                                                cpCol[cpCol.Length - 1] = new ClipCell();
                                                cpCol[cpCol.Length - 1].defY = pRowHead[trc].index;
                                                // For example, selected columns 3 and 6 give defX 0
                                                // and 3. defY is the row's own index.
                                                cpCol[cpCol.Length - 1].defX = pRowHead[trc].rowCellsHead[tcc].iCol - iSelCol[0];
                                                cpCol[cpCol.Length - 1].CopyFromCell(pRowHead[trc].rowCellsHead[tcc]);
                                                if (col != null) {
                                                    cpCol[cpCol.Length - 1].iWidth = col.iWidth;
                                                    cpCol[cpCol.Length - 1].colCol = col.bkCol;
                                                }
                                                bRepeat = true;
                                            }
                                        }
                                    }
                                }
                            }
                            // A column with a header but no cells gets one entry with defY -1 that
                            // only carries width and colour. The column paste creates cells only
                            // where defY is greater than zero. A column with neither header nor
                            // cells adds nothing.
                            if (!bRepeat) {
                                // no cells - only header
                                if (col != null) {
                                    Array.Resize(ref cpCol, cpCol.Length + 1);
                                    cpCol[cpCol.Length - 1] = new ClipCell();
                                    cpCol[cpCol.Length - 1].defY = -1;
                                    cpCol[cpCol.Length - 1].defX = iSelCol[c] - iSelCol[0];
                                    cpCol[cpCol.Length - 1].iWidth = col.iWidth;
                                    cpCol[cpCol.Length - 1].colCol = col.bkCol;
                                }
                            }
                        }

                        if (cpCol.Length > 0) {
                            ClipboardHelper.CopyDataToClipboard(new DataObject(DataFormats.GetFormat("PrnFrmCol").Name, cpCol));
                            return;
                        }
                    }
                    break;

                case SelectionMode.Cell:
                case SelectionMode.Cells:

                    // Cell copy needs existing rows. Offsets here are relative to the top-left
                    // corner over all selected blocks.
                    if (pRowHead != null) {
                        /*** Copy cell or cells to clipboard ***/
                        ClipCell[] cpCell = new ClipCell[0];
                        Point startPos, endPos;
                        // (-1,-1) is the "no cell located" sentinel. A located cell is held as
                        // (position in pRowHead, position in that row's rowCellsHead), as its use
                        // below shows.
                        Point cInd = new Point(-1, -1);
                        Point emptyCell = new Point(-1, -1);
                        // Starting at Int32.MaxValue lets the Math.Min calls below settle on the
                        // smallest X and Y over all block corners.
                        Point defDest = new Point(Int32.MaxValue, Int32.MaxValue);

                        // For a single selected cell that is combined (iCol2 > 0), the second
                        // corner of the first block is widened to the combined cell's far corner.
                        // This changes selectedBlocks itself, so the whole merged range is copied.
                        if (selMode == SelectionMode.Cell) {
                            // if selectition mode is "cell" then copy all exist cell block
                            SCellProp scell = SCellProp.GetCellProp(pRowHead, selectedBlocks[0, 0]);
                            if (scell != null && scell.iCol2 > 0) {
                                selectedBlocks[0, 1] = new Point(scell.iCol2, scell.iRow2);
                            }
                        }

                        // find default destintion
                        for (int b = 0; b < selectedBlocks.Length / 2; b++) {
                            // selectedBlocks is an [n,2] array of corner pairs, so Length / 2 is
                            // the block count. For example, blocks (2,3)-(4,5) and (1,6)-(1,6)
                            // give defDest (1,3).
                            defDest.X = Math.Min(defDest.X, selectedBlocks[b, 0].X);
                            defDest.X = Math.Min(defDest.X, selectedBlocks[b, 1].X);
                            defDest.Y = Math.Min(defDest.Y, selectedBlocks[b, 0].Y);
                            defDest.Y = Math.Min(defDest.Y, selectedBlocks[b, 1].Y);
                        }

                        // copy cell(s) block by block
                        for (int b = 0; b < selectedBlocks.Length / 2; b++) {
                            // Corners are normalized because a block may have been dragged in any
                            // direction.
                            startPos = new Point(Math.Min(selectedBlocks[b, 0].X, selectedBlocks[b, 1].X), Math.Min(selectedBlocks[b, 0].Y, selectedBlocks[b, 1].Y));
                            endPos = new Point(Math.Max(selectedBlocks[b, 0].X, selectedBlocks[b, 1].X), Math.Max(selectedBlocks[b, 0].Y, selectedBlocks[b, 1].Y));

                            // row by row
                            for (int r = startPos.Y; r <= endPos.Y; r++) {
                                // The cell tracking restarts for each row of the block.
                                emptyCell = cInd;
                                // cell by cell
                                for (int c = startPos.X; c <= endPos.X; c++) {
                                    if (emptyCell == cInd) {
                                        // A lookup happens only while no cell is being tracked. If
                                        // no cell exists at (c, r), the sentinel stays and the
                                        // next column is tried.
                                        emptyCell = SCellProp.GetCellInd(pRowHead, new Point(c, r));
                                    }
                                    if (emptyCell != cInd) {
                                        Array.Resize(ref cpCell, cpCell.Length + 1);
                                        cpCell[cpCell.Length - 1] = new ClipCell();
                                        // For example, with defDest (1,3), a cell at (4,5) is
                                        // stored as defX 3 and defY 2.
                                        cpCell[cpCell.Length - 1].defX = c - defDest.X;
                                        cpCell[cpCell.Length - 1].defY = r - defDest.Y;
                                        if (pRowHead[emptyCell.X].rowCellsHead[emptyCell.Y].iCol2 > 0) {
                                            // The far corner of a combined cell is stored relative
                                            // to the same corner. The paste re-bases it onto its
                                            // own destination.
                                            cpCell[cpCell.Length - 1].comCol = pRowHead[emptyCell.X].rowCellsHead[emptyCell.Y].iCol2 - defDest.X;
                                            cpCell[cpCell.Length - 1].comRow = pRowHead[emptyCell.X].rowCellsHead[emptyCell.Y].iRow2 - defDest.Y;
                                        }
                                        cpCell[cpCell.Length - 1].CopyFromCell(pRowHead[emptyCell.X].rowCellsHead[emptyCell.Y]);
                                        cpCell[cpCell.Length - 1].iHeight = pRowHead[emptyCell.X].iHeight;
                                        if (pColHead != null) {
                                            // The width lookup stops once a header index passes
                                            // the cell's column, which relies on pColHead being
                                            // ordered by index.
                                            for (int i = 0; i < pColHead.Length; i++) {
                                                if (pColHead[i].index == pRowHead[emptyCell.X].rowCellsHead[emptyCell.Y].iCol) {
                                                    cpCell[cpCell.Length - 1].iWidth = pColHead[i].iWidth;
                                                }
                                                else if (pColHead[i].index > pRowHead[emptyCell.X].rowCellsHead[emptyCell.Y].iCol) {
                                                    break;
                                                }
                                            }
                                        }
                                        // Step to the next cell stored in the same row. c is then
                                        // set one below that cell's column, so the loop's c++
                                        // lands on it and empty grid positions are skipped without
                                        // lookups. This relies on rowCellsHead being ordered by
                                        // iCol.
                                        emptyCell.Y++;
                                        try {
                                            // If the row has no further cell, the array index
                                            // throws and the catch resets the sentinel and ends
                                            // this row. If the next cell lies past endPos.X, the
                                            // for condition ends the row instead.
                                            c = pRowHead[emptyCell.X].rowCellsHead[emptyCell.Y].iCol - 1;
                                        }
                                        catch { emptyCell = new Point(-1, -1); break; }
                                    }
                                }
                            }
                        }
                        // Unlike the other branches, nothing follows here, so no return is needed
                        // after writing.
                        if (cpCell.Length > 0) {
                            ClipboardHelper.CopyDataToClipboard(new DataObject(DataFormats.GetFormat("PrnFrmCell").Name, cpCell));
                        }
                    }
                    break;


            }
        }

        /// <summary>
        /// Formats are checked in a fixed order: cell, then column, then row, and only the first
        /// one present is pasted. Cell data is pasted only in Cell or Cells mode. If cell data is
        /// present in another mode, the column and row checks are not reached and nothing happens.
        /// </summary>
        public void PasteFromClipboard() {
            if (ClipboardHelper.ContainsData("PrnFrmCell")) {    // If clipboard contains a single cell data
                if (selMode == SelectionMode.Cell || selMode == SelectionMode.Cells) {

                    // ur collects the screen area touched by this paste, so only that area is
                    // redrawn at the end.
                    Region ur = new Region();
                    ur.MakeEmpty();

                    DataFormats.Format myFormat = DataFormats.GetFormat("PrnFrmCell");
                    IDataObject mydata = ClipboardHelper.GetDataObject();
                    ClipCell[] cCopy = (ClipCell[])mydata.GetData(myFormat.Name);
                    if (cCopy == null) return;
                    // The destination is the first stored corner of the first block, taken as it
                    // is and not normalized.
                    Point defDest = selectedBlocks[0, 0];
                    Point cInd;

                    // This argument-less SafeBuffer call comes before any edit of this paste.
                    // Later calls pass each cell or header before it changes.
                    SafeBuffer();
                    int undoCount;
                    for (int s = 0; s < cCopy.Length; s++) {
                        // The undoCells length is sampled before GetOrCreateCell. If that call
                        // leaves the length unchanged, the existing cell is buffered here.
                        // Otherwise it is not buffered a second time.
                        if (undoCells != null) undoCount = undoCells.Length; else undoCount = 0;

                        // For example, with defDest (10,2), an entry with defX 3 and defY 1 lands
                        // at column 13, row 3. cInd comes back as (row header position, cell
                        // position).
                        cInd = GetOrCreateCell(new Point(defDest.X + cCopy[s].defX, defDest.Y + cCopy[s].defY), false);
                        if (undoCells == null || undoCount == undoCells.Length) SafeBuffer(pRowHead[cInd.X].rowCellsHead[cInd.Y], SafeType.Cell);
                        // The combined range is moved along with the cell, keeping the same span
                        // relative to the paste corner.
                        if (cCopy[s].comCol >= 0) {
                            pRowHead[cInd.X].rowCellsHead[cInd.Y].iCol2 = cCopy[s].comCol + defDest.X;
                            pRowHead[cInd.X].rowCellsHead[cInd.Y].iRow2 = cCopy[s].comRow + defDest.Y;
                        }

                        Rectangle r = GetSelectionRectangle(new Point(defDest.X + cCopy[s].defX, defDest.Y + cCopy[s].defY), new Point(defDest.X + cCopy[s].defX, defDest.Y + cCopy[s].defY));
                        // The cell rectangle is widened by one pixel on each side and made one
                        // pixel taller, so the redraw also covers the cell's borders.
                        r.X--;
                        r.Width += 2;
                        r.Height++;
                        ur.Union(r);
                        pRowHead[cInd.X].rowCellsHead[cInd.Y].CopyFromClip(cCopy[s]);

                        // The cell is registered as a combined range when it has a far corner but
                        // its type does not yet carry the Combined flag.
                        if (pRowHead[cInd.X].rowCellsHead[cInd.Y].iCol2 > 0 && (pRowHead[cInd.X].rowCellsHead[cInd.Y].cellType & SCellProp.CellType.Combined) != SCellProp.CellType.Combined) {
                            combiCells.AddCombiCell(new Point(pRowHead[cInd.X].rowCellsHead[cInd.Y].iCol, pRowHead[cInd.X].rowCellsHead[cInd.Y].iRow), new Point(pRowHead[cInd.X].rowCellsHead[cInd.Y].iCol2, pRowHead[cInd.X].rowCellsHead[cInd.Y].iRow2));
                        }

                        // A row height change moves everything below that row. So the region runs
                        // from the row to the far visible corner, which is derived from
                        // iStCol/iStRow and the current width/height arrays. It is then extended
                        // left by defRowHeaderWidth to include the header.
                        if (pRowHead[cInd.X].iHeight != cCopy[s].iHeight) {
                            pRowHead[cInd.X].iHeight = cCopy[s].iHeight;
                            Rectangle rowSelRect = GetSelectionRectangle(new Point(iStCol, pRowHead[cInd.X].index), new Point(iStCol + iCurColWidth.Length / 2 - 1, iStRow + iCurRowHeight.Length / 2 - 1));
                            rowSelRect.Location = new Point(rowSelRect.Left - defRowHeaderWidth, rowSelRect.Top);
                            rowSelRect.Width += defRowHeaderWidth;
                            ur.Union(rowSelRect);
                            if (RowSect != null) {
                                // The row heights are recomputed from iStRow, and the sections are
                                // redrawn into both the screenImg and screenInv bitmaps. Each
                                // Graphics is disposed after use.
                                Graphics thisGraph = Graphics.FromImage(screenImg);
                                Graphics invalGraph = Graphics.FromImage(screenInv);
                                GetCurRowHeight(iStRow);
                                ShowSections(thisGraph, false);
                                ShowSections(invalGraph, true);
                                invalGraph.Dispose();
                                thisGraph.Dispose();
                            }
                        }

                        // iWidth -1 means the entry carries no column width, so the column headers
                        // are left unchanged.
                        if (cCopy[s].iWidth != -1) {
                            bool changed = false;
                            int cPlace = 0;
                            if (pColHead == null) {
                                // For a column that had no header, a placeholder with iWidth -1
                                // and the target index is buffered first. This gives undo a record
                                // that no header existed there.
                                SColProp ppcol = new SColProp();
                                ppcol.iWidth = -1;
                                ppcol.index = defDest.X + cCopy[s].defX;
                                SafeBuffer(ppcol, SafeType.ColProp);
                                pColHead = new SColProp[1];
                                pColHead[0] = new SColProp();
                                pColHead[0].index = defDest.X + cCopy[s].defX;
                                pColHead[0].iWidth = cCopy[s].iWidth;
                                changed = true;
                            }
                            else {
                                // Search for an existing header at the target column. cPlace equal
                                // to Length means none was found.
                                for (cPlace = 0; cPlace < pColHead.Length; cPlace++) {
                                    if (pColHead[cPlace].index == defDest.X + cCopy[s].defX) break;
                                }
                                if (cPlace == pColHead.Length) {
                                    SColProp ppcol = new SColProp();
                                    ppcol.iWidth = -1;
                                    ppcol.index = defDest.X + cCopy[s].defX;
                                    SafeBuffer(ppcol, SafeType.ColProp);
                                    // need add new section
                                    Array.Resize(ref pColHead, pColHead.Length + 1);
                                    pColHead[pColHead.Length - 1] = new SColProp();
                                    // The first header with a larger index marks the insertion
                                    // slot. If there is none, the new header takes the last slot.
                                    // For example, indices 1,4,9 with target 6 become 1,4,6,9,
                                    // with the 9 shifted right. This keeps pColHead ordered by
                                    // index.
                                    for (cPlace = 0; cPlace < pColHead.Length; cPlace++) {
                                        if ((defDest.X + cCopy[s].defX) - pColHead[cPlace].index < 0) break;
                                    }
                                    if (cPlace == pColHead.Length) {
                                        // new col width is last
                                        pColHead[cPlace - 1].index = defDest.X + cCopy[s].defX;
                                        pColHead[cPlace - 1].iWidth = cCopy[s].iWidth;
                                        cPlace--;
                                        changed = true;
                                    }
                                    else {
                                        // new col with is not last: move cols forward
                                        for (int j = pColHead.Length - 1; j > cPlace; j--) {
                                            pColHead[j].CopyFrom(pColHead[j - 1]);
                                        }
                                        pColHead[cPlace] = new SColProp();
                                        pColHead[cPlace].index = defDest.X + cCopy[s].defX;
                                        pColHead[cPlace].iWidth = cCopy[s].iWidth;
                                        changed = true;
                                    }
                                }
                                else {
                                    // An existing header is buffered and rewritten only when its
                                    // width actually differs.
                                    if (pColHead[cPlace].iWidth != cCopy[s].iWidth) {
                                        SafeBuffer(pColHead[cPlace], SafeType.ColProp);
                                        pColHead[cPlace].iWidth = cCopy[s].iWidth;
                                        changed = true;
                                    }
                                }
                                if (changed) {
                                    // A changed width shifts every column to its right. So the
                                    // region runs from this column to the far visible corner,
                                    // extended up by defColHeaderHeight to include the header.
                                    Rectangle colSelRect = GetSelectionRectangle(new Point(pColHead[cPlace].index, iStRow), new Point(iStCol + iCurColWidth.Length / 2 - 1, iStRow + iCurRowHeight.Length / 2 - 1));
                                    colSelRect.Location = new Point(colSelRect.Left, colSelRect.Top - defColHeaderHeight);
                                    colSelRect.Height += defColHeaderHeight;
                                    ur.Union(colSelRect);
                                    if (ColSect != null) {
                                        Graphics thisGraph = Graphics.FromImage(screenImg);
                                        Graphics invalGraph = Graphics.FromImage(screenInv);
                                        GetCurColWidth(iStCol);
                                        ShowSections(thisGraph, false);
                                        ShowSections(invalGraph, true);
                                        invalGraph.Dispose();
                                        thisGraph.Dispose();
                                    }
                                }
                            }
                        }
                    }

                    // Only the collected region is redrawn, on a temporary Graphics of the
                    // control.
                    Graphics thGr = this.CreateGraphics();
                    DrawFullScreen(thGr, ur, false);
                    thGr.Dispose();
                }
            }
            else if (ClipboardHelper.ContainsData("PrnFrmCol")) { // If clipboard contains a column data
                // Column paste runs in any selection mode. The destination column comes from the
                // first block and its row is 0, so the absolute defY values are kept.
                Region ur = new Region();
                ur.MakeEmpty();

                int undoCount;
                DataFormats.Format myFormat = DataFormats.GetFormat("PrnFrmCol");
                IDataObject mydata = ClipboardHelper.GetDataObject();
                ClipCell[] cCopy = (ClipCell[])mydata.GetData(myFormat.Name);
                if (cCopy == null) return;
                Point defDest = new Point(selectedBlocks[0, 0].X, 0);
                Point cInd = Point.Empty;

                SafeBuffer();
                for (int s = 0; s < cCopy.Length; s++) {
                    // Only entries with a positive width touch the headers. A missing header is
                    // inserted in index order after a -1 placeholder is buffered. An existing
                    // header is buffered before its width and colour are overwritten.
                    if (cCopy[s].iWidth > 0) {
                        if (pColHead == null) {
                            SColProp ppcol = new SColProp();
                            ppcol.iWidth = -1;
                            ppcol.index = cCopy[s].defX + defDest.X;
                            SafeBuffer(ppcol, SafeType.ColProp);
                            pColHead = new SColProp[1];
                            pColHead[0] = new SColProp();
                            pColHead[0].iWidth = cCopy[s].iWidth;
                            pColHead[0].index = cCopy[s].defX + defDest.X;
                            pColHead[0].bkCol = cCopy[s].colCol;
                        }
                        else {
                            int i = 0;
                            for (; i < pColHead.Length; i++) {
                                if (pColHead[i].index == (cCopy[s].defX + defDest.X))
                                    break;
                            }
                            if (i == pColHead.Length) {
                                SColProp ppcol = new SColProp();
                                ppcol.index = cCopy[s].defX + defDest.X;
                                ppcol.iWidth = -1;
                                SafeBuffer(ppcol, SafeType.ColProp);
                                Array.Resize(ref pColHead, pColHead.Length + 1);
                                pColHead[pColHead.Length - 1] = new SColProp();
                                for (i = 0; i < pColHead.Length; i++) {
                                    if (cCopy[s].defX + defDest.X < pColHead[i].index)
                                        break;
                                }
                                // No larger index was found, so the new header is the last slot.
                                if (i == pColHead.Length) {
                                    i--;
                                }
                                else {
                                    for (int j = pColHead.Length - 1; j > i; j--) {
                                        pColHead[j].CopyFrom(pColHead[j - 1]);
                                    }
                                    pColHead[i] = new SColProp();
                                }
                            }
                            else {
                                SafeBuffer(pColHead[i], SafeType.ColProp);
                            }
                            pColHead[i].index = cCopy[s].defX + defDest.X;
                            pColHead[i].iWidth = cCopy[s].iWidth;
                            pColHead[i].bkCol = cCopy[s].colCol;
                        }
                    }

                    // Only entries whose defY is greater than zero become cells. Header-only
                    // entries, stored with defY -1, stop here.
                    if (cCopy[s].defY > 0) {
                        // The same undo check as in the cell paste keeps a newly created cell from
                        // being buffered twice.
                        if (undoCells != null) undoCount = undoCells.Length; else undoCount = 0;

                        cInd = GetOrCreateCell(new Point(defDest.X + cCopy[s].defX, defDest.Y + cCopy[s].defY), false);
                        if (undoCells == null || undoCount == undoCells.Length) SafeBuffer(pRowHead[cInd.X].rowCellsHead[cInd.Y], SafeType.Cell);
                        ur.Union(GetSelectionRectangle(new Point(defDest.X + cCopy[s].defX, defDest.Y + cCopy[s].defY), new Point(defDest.X + cCopy[s].defX, defDest.Y + cCopy[s].defY)));
                        pRowHead[cInd.X].rowCellsHead[cInd.Y].CopyFromClip(cCopy[s]);
                    }
                }
                Graphics thGr = this.CreateGraphics();
                DrawFullScreen(thGr, thGr.Clip, false);
                thGr.Dispose();
            }
            else if (ClipboardHelper.ContainsData("PrnFrmRow")) { // If clipboard contains a row data
                // Row paste uses column 0 as the base, so the absolute defX values are kept. The
                // destination row is the first block's first corner.
                Region ur = new Region();
                ur.MakeEmpty();

                DataFormats.Format myFormat = DataFormats.GetFormat("PrnFrmRow");
                IDataObject mydata = ClipboardHelper.GetDataObject();
                ClipCell[] cCopy = (ClipCell[])mydata.GetData(myFormat.Name);
                if (cCopy == null) return;
                Point defDest = new Point(0, selectedBlocks[0, 0].Y);
                Point cInd = Point.Empty;

                int undoCount;
                SafeBuffer();
                for (int s = 0; s < cCopy.Length; s++) {
                    // defX below zero marks a row-only entry. Its row header is found or created
                    // without creating any cell, and cInd.X is set to that header so the height
                    // and colour below apply to it.
                    if (cCopy[s].defX < 0) {
                        if (pRowHead == null) {
                            SRowProp prow = new SRowProp();
                            // iHeight -1 in the buffered placeholder gives undo a record that this
                            // row had no header before.
                            prow.iHeight = -1;
                            prow.index = cCopy[s].defY + defDest.Y;
                            SafeBuffer(prow, SafeType.RowProp);
                            pRowHead = new SRowProp[1];
                            pRowHead[0] = new SRowProp();
                            pRowHead[0].iHeight = cCopy[s].iHeight;
                            pRowHead[0].index = cCopy[s].defY + defDest.Y;
                            pRowHead[0].rowCellsHead = null;
                            pRowHead[0].bkCol = cCopy[s].rowCol;
                            cInd.X = 0;
                        }
                        else {
                            int i = 0;
                            for (; i < pRowHead.Length; i++) {
                                if (pRowHead[i].index == (cCopy[s].defY + defDest.Y))
                                    break;
                            }
                            if (i == pRowHead.Length) {
                                SRowProp prow = new SRowProp();
                                prow.iHeight = -1;
                                prow.index = cCopy[s].defY + defDest.Y;
                                SafeBuffer(prow, SafeType.RowProp);
                                Array.Resize(ref pRowHead, pRowHead.Length + 1);
                                pRowHead[pRowHead.Length - 1] = new SRowProp();
                                // The first row header with a larger index is the insertion slot,
                                // and later headers shift one place right. If none is larger, the
                                // new header stays in the last slot. Either way pRowHead stays
                                // ordered by index.
                                for (i = 0; i < pRowHead.Length; i++) {
                                    if (cCopy[s].defY + defDest.Y < pRowHead[i].index)
                                        break;
                                }
                                if (i == pRowHead.Length) {
                                    i--;
                                }
                                else {
                                    for (int j = pRowHead.Length - 1; j > i; j--) {
                                        pRowHead[j].CopyFrom(pRowHead[j - 1]);
                                    }
                                    pRowHead[i] = new SRowProp();
                                    pRowHead[i].iHeight = cCopy[s].iHeight;
                                    pRowHead[i].bkCol = cCopy[s].rowCol;
                                    pRowHead[i].rowCellsHead = null;
                                }
                            }
                            else {
                                // An existing row header is buffered before its height and colour
                                // are overwritten below.
                                SafeBuffer(pRowHead[i], SafeType.RowProp);
                            }
                            pRowHead[i].index = cCopy[s].defY + defDest.Y;
                            cInd.X = i;
                        }
                    }
                    else {
                        // A cell entry goes through GetOrCreateCell with the same undo-length
                        // check, and the returned cInd.X names the row whose properties are set
                        // next.
                        if (undoCells != null) undoCount = undoCells.Length; else undoCount = 0;

                        cInd = GetOrCreateCell(new Point(defDest.X + cCopy[s].defX, defDest.Y + cCopy[s].defY), false);
                        if (undoCells == null || undoCount == undoCells.Length) SafeBuffer(pRowHead[cInd.X].rowCellsHead[cInd.Y], SafeType.Cell);
                        ur.Union(GetSelectionRectangle(new Point(defDest.X + cCopy[s].defX, defDest.Y + cCopy[s].defY), new Point(defDest.X + cCopy[s].defX, defDest.Y + cCopy[s].defY)));
                        pRowHead[cInd.X].rowCellsHead[cInd.Y].CopyFromClip(cCopy[s]);
                    }
                    // Every entry, whether row-only or cell, writes its row's height and colour.
                    // Entries copied from one row all carry the same values, so the order does not
                    // matter.
                    pRowHead[cInd.X].iHeight = cCopy[s].iHeight;
                    pRowHead[cInd.X].bkCol = cCopy[s].rowCol;
                }
                Graphics thGr = this.CreateGraphics();
                DrawFullScreen(thGr, thGr.Clip, false);
                thGr.Dispose();
            }
        }

        /// <summary>
        /// Cutting is handed entirely to OnCut, with this control as sender and null event data.
        /// </summary>
        public void CutToClipboard() {
            OnCut(this, null);
        }
        #endregion
    }
}
