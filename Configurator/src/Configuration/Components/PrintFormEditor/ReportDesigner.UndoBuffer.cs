/*
 * Translates scroll-bar events into scroll steps, keeps an undo buffer of row, column, cell and
 * section states, and loads a whole layout from a Maket object. SafeBuffer(object, SafeType)
 * appends a copy of one item to the matching undo array and raises notifications. SafeBuffer()
 * empties all five arrays. RestoreSafeBuffer with undo set first records the current state of
 * every item named in the snapshots, so the buffer can reverse the restore, and then calls itself
 * with undo cleared to write the snapshots into pRowHead, pColHead and their cells and redraw.
 * LoadTable fills the same row, column and section arrays that the undo code edits.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Configurator.Configuration.Components.PrintFormEditor
{
    public partial class ReportDesigner : UserControl
    {
        #region Private methods
        /// <summary>
        /// Maps each scroll event to a direction and a step count for PerformScroll: a small step
        /// is 1, a large step is 4, and thumb dragging passes the distance moved. Event types not
        /// tested here, such as EndScroll or ThumbPosition, cause no scrolling.
        /// </summary>
        private void ScrollHandler(object sender, ScrollEventArgs e)
        {
            // Any orientation other than horizontal is handled as vertical in the else branch.
            if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
            {
                // For horizontal scrolling, increments move right and decrements move left.
                if (e.Type == ScrollEventType.SmallIncrement) PerformScroll(ScrollDirection.Right, 1);
                else if (e.Type == ScrollEventType.SmallDecrement) PerformScroll(ScrollDirection.Left, 1);
                else if (e.Type == ScrollEventType.LargeIncrement) PerformScroll(ScrollDirection.Right, 4);
                else if (e.Type == ScrollEventType.LargeDecrement) PerformScroll(ScrollDirection.Left, 4);
                else if (e.Type == ScrollEventType.ThumbTrack)
                {
                    // The step is the absolute difference between the thumb positions. For
                    // example, OldValue 10 and NewValue 13 scroll right by 3, and 13 to 10 scrolls
                    // left by 3. Equal values fall to the else branch and pass a step of 0.
                    if (e.NewValue > e.OldValue)
                    {
                        PerformScroll(ScrollDirection.Right, e.NewValue - e.OldValue);
                    }
                    else
                    {
                        PerformScroll(ScrollDirection.Left, e.OldValue - e.NewValue);
                    }
                }
            }
            else
            {
                // The vertical mapping mirrors the horizontal one, with Down for increments and Up
                // for decrements.
                if (e.Type == ScrollEventType.SmallIncrement) PerformScroll(ScrollDirection.Down, 1);
                else if (e.Type == ScrollEventType.SmallDecrement) PerformScroll(ScrollDirection.Up, 1);
                else if (e.Type == ScrollEventType.LargeIncrement) PerformScroll(ScrollDirection.Down, 4);
                else if (e.Type == ScrollEventType.LargeDecrement) PerformScroll(ScrollDirection.Up, 4);
                else if (e.Type == ScrollEventType.ThumbTrack)
                {
                    if (e.NewValue > e.OldValue)
                    {
                        PerformScroll(ScrollDirection.Down, e.NewValue - e.OldValue);
                    }
                    else
                    {
                        PerformScroll(ScrollDirection.Up, e.OldValue - e.NewValue);
                    }
                }
            }
        }

        /// <summary>
        /// Empties every undo array and sets each field to null, so the next SafeBuffer(object,
        /// SafeType) call for that kind starts a fresh one-element array. RestoreSafeBuffer calls
        /// this after it has cloned the arrays it was given.
        /// </summary>
        private void SafeBuffer()
        {
            if (undoCells != null)
            {
                // Each array's slots are cleared before the field is dropped. Code that still
                // holds the same array object therefore sees empty slots, which is why
                // RestoreSafeBuffer clones the arrays first.
                Array.Clear(undoCells, 0, undoCells.Length);
                undoCells = null;
            }
            if (undoColProp != null)
            {
                Array.Clear(undoColProp, 0, undoColProp.Length);
                undoColProp = null;
            }
            if (undoColSect != null)
            {
                Array.Clear(undoColSect, 0, undoColSect.Length);
                undoColSect = null;
            }
            if (undoRowSect != null)
            {
                Array.Clear(undoRowSect, 0, undoRowSect.Length);
                undoRowSect = null;
            }
            if (undoRowProp != null)
            {
                Array.Clear(undoRowProp, 0, undoRowProp.Length);
                undoRowProp = null;
            }
        }

        /// <summary>
        /// Appends one recorded state to the undo array chosen by type. Every case follows the same
        /// steps: copy the object into a new element, raise the change notification, and set
        /// canUndo. safeObj must be of the type that matches the SafeType, or the cast throws.
        /// </summary>
        private void SafeBuffer(object safeObj, SafeType type)
        {
            switch (type)
            {
                case SafeType.ColProp:
                    // The first record creates a one-element array. The item is copied through
                    // CopyFrom rather than stored by reference, so later edits to the live row or
                    // cell do not change the recorded state.
                    if (undoColProp == null)
                    {
                        undoColProp = new SColProp[1];
                        undoColProp[0] = new SColProp();
                        undoColProp[0].CopyFrom((SColProp)safeObj);
                    }
                    else
                    {
                        // Each append reallocates the array one slot larger, so the newest record
                        // is always the last element.
                        Array.Resize(ref undoColProp, undoColProp.Length + 1);
                        undoColProp[undoColProp.Length - 1] = new SColProp();
                        undoColProp[undoColProp.Length - 1].CopyFrom((SColProp)safeObj);
                    }
                    // The notifications are raised only when a handler is attached. canUndo below
                    // is set either way.
                    if (Notification != null)
                    {
                        Configurator.UI.Components.NotifEventArgs e =
                            new Configurator.UI.Components.NotifEventArgs();
                        e.hWnd = Handle;
                        e.sID = 0;
                        // Every recorded item raises this notification with ID 0 and this
                        // control's window handle.
                        e.sCode = 30489;
                        Notification(this, e);
                        // The save-change notification is sent only for the first record after
                        // saveState became true. The flag is then cleared, so later records in the
                        // same session do not send it again. The same args object is reused with
                        // only its code changed.
                        if (saveState)
                        {
                            saveState = false;
                            e.sCode = NOTIFY_SAVECHANGE;
                            Notification(this, e);
                        }
                    }
                    // Stays true until code elsewhere resets it.
                    canUndo = true;
                    break;
                case SafeType.RowProp:
                    if (undoRowProp == null)
                    {
                        undoRowProp = new SRowProp[1];
                        undoRowProp[0] = new SRowProp();
                        undoRowProp[0].CopyFrom((SRowProp)safeObj);
                    }
                    else
                    {
                        Array.Resize(ref undoRowProp, undoRowProp.Length + 1);
                        undoRowProp[undoRowProp.Length - 1] = new SRowProp();
                        undoRowProp[undoRowProp.Length - 1].CopyFrom((SRowProp)safeObj);
                    }
                    if (Notification != null)
                    {
                        Configurator.UI.Components.NotifEventArgs e =
                            new Configurator.UI.Components.NotifEventArgs();
                        e.hWnd = Handle;
                        e.sID = 0;
                        e.sCode = 30489;
                        Notification(this, e);
                        if (saveState)
                        {
                            saveState = false;
                            e.sCode = NOTIFY_SAVECHANGE;
                            Notification(this, e);
                        }
                    }
                    canUndo = true;
                    break;
                // Cell copies are first built with the control's default font and colors, and then
                // CopyFrom overwrites them with the recorded cell's values.
                case SafeType.Cell:
                    if (undoCells == null)
                    {
                        undoCells = new SCellProp[1];
                        undoCells[0] = new SCellProp(defFont, defBkCol, defFrCol);
                        undoCells[0].CopyFrom((SCellProp)safeObj);
                    }
                    else
                    {
                        Array.Resize(ref undoCells, undoCells.Length + 1);
                        undoCells[undoCells.Length - 1] = new SCellProp(defFont, defBkCol, defFrCol);
                        undoCells[undoCells.Length - 1].CopyFrom((SCellProp)safeObj);
                    }
                    if (Notification != null)
                    {
                        Configurator.UI.Components.NotifEventArgs e =
                            new Configurator.UI.Components.NotifEventArgs();
                        e.hWnd = Handle;
                        e.sID = 0;
                        e.sCode = 30489;
                        Notification(this, e);
                        if (saveState)
                        {
                            saveState = false;
                            e.sCode = NOTIFY_SAVECHANGE;
                            Notification(this, e);
                        }
                    }
                    canUndo = true;
                    break;
                // Column-section records use a plain Sect copy. Unlike the other kinds, these are
                // not read by RestoreSafeBuffer's capture loops.
                case SafeType.ColSect:
                    if (undoColSect == null)
                    {
                        undoColSect = new Sect[1];
                        undoColSect[0] = new Sect();
                        undoColSect[0].CopyFrom((Sect)safeObj);
                    }
                    else
                    {
                        Array.Resize(ref undoColSect, undoColSect.Length + 1);
                        undoColSect[undoColSect.Length - 1] = new Sect();
                        undoColSect[undoColSect.Length - 1].CopyFrom((Sect)safeObj);
                    }
                    if (Notification != null)
                    {
                        Configurator.UI.Components.NotifEventArgs e =
                            new Configurator.UI.Components.NotifEventArgs();
                        e.hWnd = Handle;
                        e.sID = 0;
                        e.sCode = 30489;
                        Notification(this, e);
                        if (saveState)
                        {
                            saveState = false;
                            e.sCode = NOTIFY_SAVECHANGE;
                            Notification(this, e);
                        }
                    }
                    canUndo = true;
                    break;
                // Row-section records mirror the column-section case.
                case SafeType.RowSect:
                    if (undoRowSect == null)
                    {
                        undoRowSect = new Sect[1];
                        undoRowSect[0] = new Sect();
                        undoRowSect[0].CopyFrom((Sect)safeObj);
                    }
                    else
                    {
                        Array.Resize(ref undoRowSect, undoRowSect.Length + 1);
                        undoRowSect[undoRowSect.Length - 1] = new Sect();
                        undoRowSect[undoRowSect.Length - 1].CopyFrom((Sect)safeObj);
                    }
                    if (Notification != null)
                    {
                        Configurator.UI.Components.NotifEventArgs e =
                            new Configurator.UI.Components.NotifEventArgs();
                        e.hWnd = Handle;
                        e.sID = 0;
                        e.sCode = 30489;
                        Notification(this, e);
                        if (saveState)
                        {
                            saveState = false;
                            e.sCode = NOTIFY_SAVECHANGE;
                            Notification(this, e);
                        }
                    }
                    canUndo = true;
                    break;
            }
        }

        /// <summary>
        /// Restores recorded states into the live table. When undo is true it first records the
        /// present state of each affected row, column and cell, so the buffer afterwards holds what
        /// is needed to reverse this call, and then it recurses with undo false to apply the
        /// snapshots. The parameters hide the fields of the same names: inside this method the bare
        /// names mean the arguments, and SafeBuffer works on the fields.
        /// </summary>
        private void RestoreSafeBuffer(SColProp[] undoColProp, SRowProp[] undoRowProp, SCellProp[] undoCells, Sect[] undoRowSect, Sect[] undoColSect,
            bool undo)
        {
            if (undo)
            {
                // The snapshots are cloned before SafeBuffer() runs. If the caller passes the undo
                // fields themselves, SafeBuffer() clears those same arrays, and the clones keep
                // the entries.
                var undoSaveRowProp = undoRowProp != null
                    ? (SRowProp[])undoRowProp.Clone()
                    : null;
                var undoSaveColProp = undoColProp != null
                    ? (SColProp[])undoColProp.Clone()
                    : null;
                var undoSaveCells = undoCells != null
                    ? (SCellProp[])undoCells.Clone()
                    : null;
                var undoSaveRowSect = undoRowSect != null
                    ? (Sect[])undoRowSect.Clone()
                    : null;
                var undoSaveColSect = undoColSect != null
                    ? (Sect[])undoColSect.Clone()
                    : null;

                // The buffer is emptied and then refilled by the loops below, through
                // SafeBuffer(object, SafeType), with the current state of each item the snapshots
                // name. Each refill also raises notifications and sets canUndo.
                SafeBuffer();
                if (undoSaveRowProp != null)
                {
                    // For each recorded row, the live row with the same index is found. The scan
                    // assumes pRowHead is sorted by ascending index: reaching a larger index or
                    // the end means the row does not exist now. For example, with live indices 1,
                    // 4 and 8 and a recorded index 5, the scan stops at 8.
                    foreach (var rProp in undoSaveRowProp)
                    {
                        if (pRowHead != null)
                        {
                            int r;
                            for (r = 0; r < pRowHead.Length; r++)
                            {
                                if (pRowHead[r].index == rProp.index)
                                {
                                    SafeBuffer(pRowHead[r], SafeType.RowProp);
                                    break;
                                }
                                // A missing row is recorded as a placeholder with iHeight -1. The
                                // apply branch reads this value as "remove this row".
                                if (pRowHead[r].index > rProp.index)
                                {
                                    var row = new SRowProp {iHeight = -1, index = rProp.index, rowCellsHead = null};
                                    SafeBuffer(row, SafeType.RowProp);
                                    break;
                                }
                            }
                            // The loop finished without a break, so every live index is smaller
                            // and the row is missing.
                            if (r == pRowHead.Length)
                            {
                                var row = new SRowProp { iHeight = -1, index = rProp.index, rowCellsHead = null };
                                SafeBuffer(row, SafeType.RowProp);
                            }
                        }
                        else
                        {
                            // There are no live rows at all, so every recorded row is captured as
                            // missing.
                            var row = new SRowProp { iHeight = -1, index = rProp.index, rowCellsHead = null };
                            SafeBuffer(row, SafeType.RowProp);
                        }
                    }
                }
                if (undoSaveColProp != null)
                {
                    // Columns follow the same capture rules as rows, using iWidth -1 as the
                    // missing marker.
                    foreach (var cProp in undoSaveColProp)
                    {
                        if (pColHead != null)
                        {
                            int c;
                            for (c = 0; c < pColHead.Length; c++)
                            {
                                if (pColHead[c].index == cProp.index)
                                {
                                    SafeBuffer(pColHead[c], SafeType.ColProp);
                                    break;
                                }
                                if (pColHead[c].index > cProp.index)
                                {
                                    var col = new SColProp { iWidth = -1, index = cProp.index };
                                    SafeBuffer(col, SafeType.ColProp);
                                    break;
                                }
                            }
                            if (c == pColHead.Length)
                            {
                                var col = new SColProp { iWidth = -1, index = cProp.index };
                                SafeBuffer(col, SafeType.ColProp);
                            }
                        }
                        else
                        {
                            var col = new SColProp { iWidth = -1, index = cProp.index };
                            SafeBuffer(col, SafeType.ColProp);
                        }
                    }
                }
                if (undoSaveCells != null)
                {
                    foreach (var cell in undoSaveCells)
                    {
                        // GetCellInd turns a (column, row) position into (row slot, cell slot)
                        // within pRowHead. A negative X means no live cell exists at that
                        // position.
                        var raw = new Point(cell.iCol, cell.iRow);
                        raw = SCellProp.GetCellInd(pRowHead, raw);
                        if (raw.X < 0)
                        {
                            // A missing cell is recorded with a null bFrame. The apply branch
                            // reads this as "delete the cell".
                            var rCell = new SCellProp(defFont, defBkCol, defFrCol);
                            rCell.bFrame = null;
                            rCell.iCol = cell.iCol;
                            rCell.iRow = cell.iRow;
                            SafeBuffer(rCell, SafeType.Cell);
                        }
                        else SafeBuffer(pRowHead[raw.X].rowCellsHead[raw.Y], SafeType.Cell);
                    }
                }
                // The snapshots are applied with undo false. Section snapshots are passed along,
                // but the apply branch reads only the cell, column and row arrays.
                RestoreSafeBuffer(undoSaveColProp, undoSaveRowProp, undoSaveCells, undoSaveRowSect, undoSaveColSect, false);
            }
            else
            {
                // Cells are applied first, walking the records from last to first. If one cell was
                // recorded more than once, the earliest record is applied last and wins. For
                // example, records A at slot 0 and B at slot 2 for the same cell apply B and then
                // A.
                if (undoCells != null)
                {
                    for (int r = undoCells.Length - 1; r >= 0; r--)
                    {
                        var raw = new Point(undoCells[r].iCol, undoCells[r].iRow);
                        raw = SCellProp.GetCellInd(pRowHead, raw);
                        // When no live cell exists, GetOrCreateCell with true creates one at that
                        // position, and the recorded state is copied into it.
                        if (raw.X < 0)
                        {
                            raw = GetOrCreateCell(new Point(undoCells[r].iCol, undoCells[r].iRow), true);
                            pRowHead[raw.X].rowCellsHead[raw.Y].CopyFrom(undoCells[r]);
                        }
                        else if (undoCells[r].bFrame == null)
                        {
                            // A recorded null bFrame means the cell did not exist, so the live
                            // cell is removed. The following cells shift one slot left and the
                            // row's cell array shrinks by one. For example, cells [a, b, c] with b
                            // removed become [a, c].
                            for (int c = raw.Y; c < (pRowHead[raw.X].rowCellsHead.Length - 1); c++)
                            {
                                pRowHead[raw.X].rowCellsHead[c].CopyFrom(pRowHead[raw.X].rowCellsHead[c + 1]);
                            }
                            Array.Resize(ref pRowHead[raw.X].rowCellsHead, pRowHead[raw.X].rowCellsHead.Length - 1);
                            // A row left with no cells gets a null cell array rather than an empty
                            // one, which matches the null checks elsewhere.
                            if (pRowHead[raw.X].rowCellsHead.Length == 0)
                            {
                                pRowHead[raw.X].rowCellsHead = null;
                            }
                        }
                        else
                        {
                            pRowHead[raw.X].rowCellsHead[raw.Y].CopyFrom(undoCells[r]);
                        }
                        // The merge registry is updated to match the restored cell. A non-Combined
                        // cell whose iCol2 is positive is re-added as the origin of a region
                        // reaching (iCol2, iRow2). A negative iCol2 deletes the region at the
                        // cell's origin. An iCol2 of 0 leaves merges unchanged.
                        if (undoCells[r].iCol2 > 0 && ((undoCells[r].cellType & SCellProp.CellType.Combined) != SCellProp.CellType.Combined))
                        {
                            combiCells.AddCombiCell(new Point(undoCells[r].iCol, undoCells[r].iRow),
                                new Point(undoCells[r].iCol2, undoCells[r].iRow2));
                        }
                        else if (undoCells[r].iCol2 < 0)
                        {
                            combiCells.DelCombiCell(new Point(undoCells[r].iCol, undoCells[r].iRow));
                        }
                    }
                }
                // Columns are applied last to first, so the earliest record of an index wins.
                if (undoColProp != null)
                {
                    for (int r = undoColProp.Length - 1; r >= 0; r--)
                    {
                        if (pColHead != null)
                        {
                            int c;
                            // After this search, c is the matching slot, or pColHead.Length when
                            // no live column has that index.
                            for (c = 0; c < pColHead.Length; c++)
                            {
                                if (pColHead[c].index == undoColProp[r].index)
                                {
                                    break;
                                }
                            }
                            // A missing column with a real width is inserted at its sorted
                            // position, which keeps pColHead ordered by index. For example, live
                            // indices [2, 5, 9] and recorded index 7 give c = 2, and the array
                            // becomes [2, 5, 7, 9].
                            if (c == pColHead.Length && undoColProp[r].iWidth != -1)
                            {
                                for (c = 0; c < pColHead.Length; c++)
                                {
                                    if (pColHead[c].index > undoColProp[r].index)
                                    {
                                        break;
                                    }
                                }
                                Array.Resize(ref pColHead, pColHead.Length + 1);
                                pColHead[pColHead.Length - 1] = new SColProp();
                                // A new object is placed in the added last slot, and then values
                                // are copied one slot right down to c, so the slot at c is free to
                                // receive the record.
                                for (int i = pColHead.Length - 1; i > c; i--)
                                {
                                    pColHead[i].CopyFrom(pColHead[i - 1]);
                                }
                                pColHead[c].CopyFrom(undoColProp[r]);
                            }
                            else if (undoColProp[r].iWidth == -1)
                            {
                                // A width of -1 removes the column by shifting later entries left.
                                // When the column was not found, c equals the length: nothing
                                // shifts, and the check below skips the shrink.
                                for (int i = c; i < (pColHead.Length - 1); i++)
                                {
                                    pColHead[i].CopyFrom(pColHead[i + 1]);
                                }
                                if (c < pColHead.Length) Array.Resize(ref pColHead, pColHead.Length - 1);
                                // An emptied column list becomes null, so later null checks treat
                                // the table as having no column overrides.
                                if (pColHead.Length == 0)
                                {
                                    pColHead = null;
                                }
                            }
                            else
                            {
                                // The column exists and the record holds a real width, so its
                                // values are overwritten in place.
                                pColHead[c].CopyFrom(undoColProp[r]);
                            }
                        }
                        else if (undoColProp[r].iWidth != -1)
                        {
                            // With no column array yet, a real record starts a one-element array.
                            // A -1 record in this situation has nothing to remove and is ignored.
                            pColHead = new SColProp[1];
                            pColHead[0] = new SColProp();
                            pColHead[0].CopyFrom(undoColProp[r]);
                        }
                    }
                }
                // Rows are applied exactly as columns, with iHeight -1 marking rows to remove and
                // insertion keeping pRowHead sorted by index.
                if (undoRowProp != null)
                {
                    for (int r = undoRowProp.Length - 1; r >= 0; r--)
                    {
                        if (pRowHead != null)
                        {
                            int d;
                            for (d = 0; d < pRowHead.Length; d++)
                            {
                                if (pRowHead[d].index == undoRowProp[r].index)
                                {
                                    break;
                                }
                            }
                            // For example, live row indices [0, 3] and a recorded index 1 with a
                            // real height give d = 1, and the rows become [0, 1, 3].
                            if (d == pRowHead.Length && undoRowProp[r].iHeight != -1)
                            {
                                for (d = 0; d < pRowHead.Length; d++)
                                {
                                    if (pRowHead[d].index > undoRowProp[r].index)
                                    {
                                        break;
                                    }
                                }
                                Array.Resize(ref pRowHead, pRowHead.Length + 1);
                                pRowHead[pRowHead.Length - 1] = new SRowProp();
                                for (int i = pRowHead.Length - 1; i > d; i--)
                                {
                                    pRowHead[i].CopyFrom(pRowHead[i - 1]);
                                }
                                pRowHead[d].CopyFrom(undoRowProp[r]);
                            }
                            else if (undoRowProp[r].iHeight == -1)
                            {
                                for (int i = d; i < (pRowHead.Length - 1); i++)
                                {
                                    pRowHead[i].CopyFrom(pRowHead[i + 1]);
                                }
                                if (d < pRowHead.Length) Array.Resize(ref pRowHead, pRowHead.Length - 1);
                                if (pRowHead.Length == 0)
                                {
                                    pRowHead = null;
                                }
                            }
                            else
                            {
                                pRowHead[d].CopyFrom(undoRowProp[r]);
                            }
                        }
                        else if (undoRowProp[r].iHeight != -1)
                        {
                            pRowHead = new SRowProp[1];
                            pRowHead[0] = new SRowProp();
                            pRowHead[0].CopyFrom(undoRowProp[r]);
                        }
                    }
                }
                // After the restore, the whole table is redrawn on a temporary Graphics, which is
                // disposed right after.
                var dG = CreateGraphics();
                DrawFullScreen(dG, dG.Clip, false);
                dG.Dispose();
            }
        }
        #endregion
        #region Public methods
        /// <summary>
        /// Replaces the table's defaults, rows, columns and sections with the contents of inMaket.
        /// Row cells are rebuilt with their fonts, colors, frames, text formats and types, and each
        /// merge origin found is registered in combiCells. endForm is raised to the largest row and
        /// column indices seen.
        /// </summary>
        public void LoadTable(Maket inMaket)
        {
            defRowHeaderWidth = inMaket.RHW;
            defRowHeight = inMaket.RH;
            defColHeaderHeight = inMaket.CHH;
            defColWidth = inMaket.CW;
            defXOffset = inMaket.XOff;
            defYOffset = inMaket.YOff;
            // The four flags combine into one style. For example, FBld and FItl both true give
            // Bold | Italic.
            FontStyle fs = FontStyle.Regular;
            fs |= inMaket.FBld ? FontStyle.Bold : 0;
            fs |= inMaket.FItl ? FontStyle.Italic : 0;
            fs |= inMaket.FUnd ? FontStyle.Underline : 0;
            fs |= inMaket.FStr ? FontStyle.Strikeout : 0;
            defFont = new Font(inMaket.FF, inMaket.FS, fs);
            // The stored color values are packed ARGB integers.
            defFrCol = Color.FromArgb(inMaket.FC);
            defBkCol = Color.FromArgb(inMaket.BC);
            // An index of -1 marks a list that inMaket lacks, so the loop treats that list as
            // already finished.
            int rowInd = -1;
            int colInd = -1;
            int rsecInd = -1;
            int csecInd = -1;
            // Each live array is allocated at the exact length of its source list.
            if (inMaket.Rows != null)
            {
                pRowHead = new SRowProp[inMaket.Rows.Length];
                rowInd = 0;
            }
            if (inMaket.Cols != null)
            {
                pColHead = new SColProp[inMaket.Cols.Length];
                colInd = 0;
            }
            if (inMaket.RowSecs != null)
            {
                RowSect = new Sect[inMaket.RowSecs.Length];
                rsecInd = 0;
            }
            if (inMaket.ColSecs != null)
            {
                ColSect = new Sect[inMaket.ColSecs.Length];
                csecInd = 0;
            }
            bool rowEnd = false;
            bool colEnd = false;
            bool rsecEnd = false;
            bool csecEnd = false;
            // One pass loads at most one entry from each of the four lists, and the loop ends once
            // every list has run out. For example, with 3 rows, 1 column and no sections, pass 1
            // loads row 0 and column 0, pass 2 loads row 1, pass 3 loads row 2, and pass 4 sets
            // the last flag and exits.
            while (!(rowEnd && colEnd && rsecEnd && csecEnd))
            {
                // When Rows is null, rowInd is -1 and the first test fails before Rows.Length is
                // read.
                if (rowInd >= 0 && rowInd < inMaket.Rows.Length)
                {
                    pRowHead[rowInd] = new SRowProp();
                    pRowHead[rowInd].index = inMaket.Rows[rowInd].i;
                    // endForm.Y is only raised here and never lowered, so a larger value set
                    // before the call remains.
                    if (endForm.Y < pRowHead[rowInd].index)
                    {
                        endForm.Y = pRowHead[rowInd].index;
                    }
                    pRowHead[rowInd].iHeight = inMaket.Rows[rowInd].h;
                    pRowHead[rowInd].bkCol = Color.FromArgb(inMaket.Rows[rowInd].c);
                    // Cells are built only when the stored row has a cell list.
                    if (inMaket.Rows[rowInd].Cells != null)
                    {
                        pRowHead[rowInd].rowCellsHead = new SCellProp[inMaket.Rows[rowInd].Cells.Length];
                        for (int i = 0; i < inMaket.Rows[rowInd].Cells.Length; i++)
                        {
                            // The style is reset for each cell, so flags from the previous cell or
                            // the default font do not carry over.
                            fs = FontStyle.Regular;
                            fs |= inMaket.Rows[rowInd].Cells[i].FBld ? FontStyle.Bold : 0;
                            fs |= inMaket.Rows[rowInd].Cells[i].FItl ? FontStyle.Italic : 0;
                            fs |= inMaket.Rows[rowInd].Cells[i].FUnd ? FontStyle.Underline : 0;
                            fs |= inMaket.Rows[rowInd].Cells[i].FStr ? FontStyle.Strikeout : 0;
                            // The constructor takes the font, then the background color from BC,
                            // then the text color from TC.
                            pRowHead[rowInd].rowCellsHead[i] = new SCellProp(new Font(inMaket.Rows[rowInd].Cells[i].FF,
                                                                                      inMaket.Rows[rowInd].Cells[i].FS, fs),
                                                                             Color.FromArgb(inMaket.Rows[rowInd].Cells[i].BC),
                                                                             Color.FromArgb(inMaket.Rows[rowInd].Cells[i].TC));
                            // FC is the frame color.
                            pRowHead[rowInd].rowCellsHead[i].frmCol = Color.FromArgb(inMaket.Rows[rowInd].Cells[i].FC);
                            // The type is built from the stored words alone, not on top of the new cell's String.
                            pRowHead[rowInd].rowCellsHead[i].cellType = SCellProp.CellType.Active;
                            pRowHead[rowInd].rowCellsHead[i].iCol = inMaket.Rows[rowInd].Cells[i].i;
                            // endForm.X tracks the largest column index of any loaded cell.
                            if (endForm.X < pRowHead[rowInd].rowCellsHead[i].iCol)
                            {
                                endForm.X = pRowHead[rowInd].rowCellsHead[i].iCol;
                            }
                            // A cell's row comes from its row's index, not from a value stored in
                            // the cell.
                            pRowHead[rowInd].rowCellsHead[i].iRow = inMaket.Rows[rowInd].i;
                            // XC and YC give the far corner of a merged region. Only a positive
                            // iCol2 makes the cell a merge origin.
                            pRowHead[rowInd].rowCellsHead[i].iCol2 = inMaket.Rows[rowInd].Cells[i].XC;
                            pRowHead[rowInd].rowCellsHead[i].iRow2 = inMaket.Rows[rowInd].Cells[i].YC;
                            // Flags are added by case-sensitive substring matches on the stored
                            // type text. For example, "Combined String" gives Active | Combined |
                            // String. Active is already set for every loaded cell.
                            if ((inMaket.Rows[rowInd].Cells[i].type.IndexOf("Combined")) >= 0) pRowHead[rowInd].rowCellsHead[i].cellType |= SCellProp.CellType.Combined;
                            if ((inMaket.Rows[rowInd].Cells[i].type.IndexOf("Active")) >= 0) pRowHead[rowInd].rowCellsHead[i].cellType |= SCellProp.CellType.Active;
                            if ((inMaket.Rows[rowInd].Cells[i].type.IndexOf("String")) >= 0) pRowHead[rowInd].rowCellsHead[i].cellType |= SCellProp.CellType.String;
                            if ((inMaket.Rows[rowInd].Cells[i].type.IndexOf("Expression")) >= 0) pRowHead[rowInd].rowCellsHead[i].cellType |=
                                SCellProp.CellType.Expression;
                            if ((inMaket.Rows[rowInd].Cells[i].type.IndexOf("Pattern")) >= 0)
                            {
                                pRowHead[rowInd].rowCellsHead[i].cellType |= SCellProp.CellType.Pattern;
                            }
                            // A cell not flagged Combined and with a positive iCol2 is registered
                            // as a merge origin, using the same test the undo restore uses. Cells
                            // flagged Combined are never registered here.
                            if (((pRowHead[rowInd].rowCellsHead[i].cellType & SCellProp.CellType.Combined) != SCellProp.CellType.Combined)
                                && pRowHead[rowInd].rowCellsHead[i].iCol2 > 0)
                            {
                                combiCells.AddCombiCell(new Point(pRowHead[rowInd].rowCellsHead[i].iCol,
                                    pRowHead[rowInd].rowCellsHead[i].iRow), new Point(pRowHead[rowInd].rowCellsHead[i].iCol2,
                                    pRowHead[rowInd].rowCellsHead[i].iRow2));
                            }
                            // The frame bytes are cloned so the cell does not share the array held
                            // by inMaket.
                            pRowHead[rowInd].rowCellsHead[i].bFrame = (byte[])inMaket.Rows[rowInd].Cells[i].CellFrame.Clone();
                            // Four border styles are read from CellDS[0] through CellDS[3], with
                            // names matched case-insensitively. An unrecognized name leaves the
                            // slot at the enum's default value, Solid.
                            pRowHead[rowInd].rowCellsHead[i].frameStyle = new DashStyle[4];
                            for (int fs2 = 0; fs2 < 4; fs2++)
                            {
                                switch (inMaket.Rows[rowInd].Cells[i].CellDS[fs2].ToLower())
                                {
                                    case "solid":
                                        pRowHead[rowInd].rowCellsHead[i].frameStyle[fs2] = DashStyle.Solid;
                                        break;
                                    case "dash":
                                        pRowHead[rowInd].rowCellsHead[i].frameStyle[fs2] = DashStyle.Dash;
                                        break;
                                    case "dot":
                                        pRowHead[rowInd].rowCellsHead[i].frameStyle[fs2] = DashStyle.Dot;
                                        break;
                                    case "dashdot":
                                        pRowHead[rowInd].rowCellsHead[i].frameStyle[fs2] = DashStyle.DashDot;
                                        break;
                                    case "dashdotdot":
                                        pRowHead[rowInd].rowCellsHead[i].frameStyle[fs2] = DashStyle.DashDotDot;
                                        break;
                                }
                            }
                            // The stored text becomes a character array owned by the cell.
                            pRowHead[rowInd].rowCellsHead[i].cellData = (char[])inMaket.Rows[rowInd].Cells[i].CellData.ToCharArray().Clone();
                            pRowHead[rowInd].rowCellsHead[i].cellDec = inMaket.Rows[rowInd].Cells[i].CellDec;
                            // Each cell gets its own StringFormat, so changing one cell's
                            // alignment or flags does not affect another. MD values other than the
                            // two matched leave the default flags, which allow wrapping.
                            pRowHead[rowInd].rowCellsHead[i].cellFormat = new StringFormat();
                            // The wrap mode as SaveTable writes it.
                            if (inMaket.Rows[rowInd].Cells[i].MD == "NoWrap")
                                pRowHead[rowInd].rowCellsHead[i].cellFormat.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
                            else if (inMaket.Rows[rowInd].Cells[i].MD == "Cut")
                                pRowHead[rowInd].rowCellsHead[i].cellFormat.FormatFlags = StringFormatFlags.NoWrap;
                            // Horizontal alignment names are matched case-insensitively. An
                            // unknown name keeps StringFormat's default, Near.
                            switch (inMaket.Rows[rowInd].Cells[i].HA.ToLower())
                            {
                                case "near":
                                    pRowHead[rowInd].rowCellsHead[i].cellFormat.Alignment = StringAlignment.Near;
                                    break;
                                case "center":
                                    pRowHead[rowInd].rowCellsHead[i].cellFormat.Alignment = StringAlignment.Center;
                                    break;
                                case "far":
                                    pRowHead[rowInd].rowCellsHead[i].cellFormat.Alignment = StringAlignment.Far;
                                    break;
                            }
                            // Vertical alignment follows the same rule and sets LineAlignment.
                            switch (inMaket.Rows[rowInd].Cells[i].VA.ToLower())
                            {
                                case "near":
                                    pRowHead[rowInd].rowCellsHead[i].cellFormat.LineAlignment = StringAlignment.Near;
                                    break;
                                case "center":
                                    pRowHead[rowInd].rowCellsHead[i].cellFormat.LineAlignment = StringAlignment.Center;
                                    break;
                                case "far":
                                    pRowHead[rowInd].rowCellsHead[i].cellFormat.LineAlignment = StringAlignment.Far;
                                    break;
                            }
                        }
                    }
                    // Moves on to the next stored row on the next pass.
                    rowInd++;
                }
                else rowEnd = true;
                // Each column keeps its index, width and background color. Columns hold no cells.
                if (colInd >= 0 && colInd < inMaket.Cols.Length)
                {
                    pColHead[colInd] = new SColProp();
                    pColHead[colInd].index = inMaket.Cols[colInd].i;
                    pColHead[colInd].iWidth = inMaket.Cols[colInd].w;
                    pColHead[colInd].bkCol = Color.FromArgb(inMaket.Cols[colInd].c);
                    colInd++;
                }
                else colEnd = true;
                // A row section stores its name and its start and end positions.
                if (rsecInd >= 0 && rsecInd < inMaket.RowSecs.Length)
                {
                    RowSect[rsecInd] = new Sect();
                    RowSect[rsecInd].sName = inMaket.RowSecs[rsecInd].name;
                    RowSect[rsecInd].iStPos = inMaket.RowSecs[rsecInd].iS;
                    RowSect[rsecInd].iEdPos = inMaket.RowSecs[rsecInd].iE;
                    rsecInd++;
                }
                else rsecEnd = true;
                // Column sections are read the same way into ColSect.
                if (csecInd >= 0 && csecInd < inMaket.ColSecs.Length)
                {
                    ColSect[csecInd] = new Sect();
                    ColSect[csecInd].sName = inMaket.ColSecs[csecInd].name;
                    ColSect[csecInd].iStPos = inMaket.ColSecs[csecInd].iS;
                    ColSect[csecInd].iEdPos = inMaket.ColSecs[csecInd].iE;
                    csecInd++;
                }
                else csecEnd = true;
            }
        }
        #endregion
    }
}
