/*
 * Handles mouse input for a grid-style print form designer: resizing columns and rows by dragging
 * their header edges, drag-selecting whole rows, columns or blocks of cells, and hover behaviour
 * such as cursor shape, context menus and section tooltips. The handlers share the layout tables
 * iCurColWidth and iCurRowHeight, where entry k holds a width and the right or bottom pixel edge,
 * entry 0 is the header, and entry k maps to column iStCol + k - 1 or row iStRow + k - 1.
 * MouseMove without a button sets the VSplit or HSplit cursor near a header edge. Dragging with
 * that cursor draws an inverted guide line tracked in mouseCord, and MouseUp reads the cursor
 * again to commit the new size and clear mouseCord. Selection state lives in iSelRow, iSelCol and
 * selectedBlocks; MouseMove grows or shrinks them during a drag and MouseUp tidies them.
 * GetCurColWidth rebuilds the column table after a width change.
 */
namespace Configurator.Configuration.Components.PrintFormEditor
{
    using System.Drawing;
    using System.Windows.Forms;

    public partial class ReportDesigner : UserControl
    {
        /// <summary>
        /// Finishes a left-button gesture, and only while the control has focus. The cursor shape
        /// decides which gesture it was: VSplit commits a column width, HSplit commits a row
        /// height, and otherwise the row, column or cell selection built during MouseMove is
        /// tidied.
        /// </summary>
        private void ReportDesigner_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && Cursor == Cursors.VSplit && Focused)
            {
                Graphics g = CreateGraphics();
                Cursor = Cursors.Arrow;
                // The resized column sits at table entry index - iStCol + 1, so entry index -
                // iStCol holds its left edge. The new width is the old width plus how far the
                // pointer ended past the old right edge. A release 3 pixels or less right of the
                // left edge, or anywhere left of it, gives the minimum width 3. Example: left edge
                // 100, right edge 150, width 50; a release at 180 gives 50 + 30 = 80, and a
                // release at 102 gives 3.
                if ((e.X - iCurColWidth[ResizingCol.index - iStCol, 1]) > 3)
                    ResizingCol.iWidth = iCurColWidth[(ResizingCol.index - iStCol) + 1, 0] + (e.X - iCurColWidth[(ResizingCol.index - iStCol) + 1, 1]);
                else
                    ResizingCol.iWidth = 3;
                // Every column right of the resized one shifts, so the repaint covers the resized
                // column through the last visible column and row. Length / 2 is the entry count of
                // the two-column table, so the last visible column is iStCol + count - 1.
                Rectangle rc = GetSelectionRectangle(new Point(ResizingCol.index, iStRow), new Point(iStCol + iCurColWidth.Length / 2 - 1, iStRow + iCurRowHeight.Length / 2 - 1));

                // Moving the top up and growing the height by the header height brings the column
                // header strip into the repainted area.
                rc.Location = new Point(rc.Left, rc.Top - defColHeaderHeight);
                rc.Height += defColHeaderHeight;

                DrawFullScreen(g, new Region(rc), false);
                // Section bars are laid out from the column edge table, so the table is rebuilt
                // from iStCol before the sections are painted into both the normal and the
                // inverted screen buffers.
                if (ColSect != null)
                {
                    Graphics img_g = Graphics.FromImage(screenImg);
                    Graphics ivr_g = Graphics.FromImage(screenInv);
                    GetCurColWidth(iStCol);
                    ShowSections(img_g, false);
                    ShowSections(ivr_g, true);
                    ivr_g.Dispose();
                    img_g.Dispose();
                }

                // With mouseCord cleared, the next drag has no earlier guide line to erase.
                mouseCord = Point.Empty;

                g.Dispose();
            }
            else if (e.Button == MouseButtons.Left && Cursor == Cursors.HSplit && Focused)
            {
                Graphics g = CreateGraphics();
                Cursor = Cursors.Arrow;

                // Same rule as for columns, applied to the Y axis with row edges; the minimum
                // height is also 3.
                if ((e.Y - iCurRowHeight[ResizingRow.index - iStRow, 1]) > 3)
                    ResizingRow.iHeight = iCurRowHeight[(ResizingRow.index - iStRow) + 1, 0] + (e.Y - iCurRowHeight[(ResizingRow.index - iStRow) + 1, 1]);
                else
                    ResizingRow.iHeight = 3;

                Rectangle rc = GetSelectionRectangle(new Point(iStCol, ResizingRow.index), new Point(iStCol + iCurColWidth.Length / 2 - 1, iStRow + iCurRowHeight.Length / 2 - 1));

                // Moving the left edge back and widening by the row header width brings the row
                // header strip into the repaint.
                rc.Location = new Point(rc.Left - defRowHeaderWidth, rc.Top);
                rc.Width += defRowHeaderWidth;

                DrawFullScreen(g, new Region(rc), false);

                // Row sections depend on the row edge table, so it is rebuilt before both buffers
                // are repainted.
                if (RowSect != null)
                {
                    Graphics img_g = Graphics.FromImage(screenImg);
                    Graphics ivr_g = Graphics.FromImage(screenInv);
                    GetCurRowHeight(iStRow);
                    ShowSections(img_g, false);
                    ShowSections(ivr_g, true);
                    ivr_g.Dispose();
                    img_g.Dispose();
                }

                mouseCord = Point.Empty;

                g.Dispose();
            }
            else if (e.Button == MouseButtons.Left)
            {
                // In row or column mode a release inside the grid area, past the section bands,
                // normalizes the selection array the drag produced.
                if ((selMode == SelectionMode.Row || selMode == SelectionMode.Column) && Focused && e.X >= defXOffset && e.Y >= defYOffset)
                {
                    // Removes duplicates: rSel starts with the first element, and each later value
                    // is appended only if it is not already present.
                    int[] rSel = new[] { 0 }, SelArray = null;
                    bool bInclude = false;

                    if (selMode == SelectionMode.Row)
                        SelArray = iSelRow;
                    else if (selMode == SelectionMode.Column)
                        SelArray = iSelCol;
                    else
                        return;

                    rSel[0] = SelArray[0];
                    for (int i = 0; i < SelArray.Length; ++i)
                    {
                        bInclude = false;
                        for (int j = 0; j < rSel.Length; j++)
                        {
                            if (rSel[j] == SelArray[i])
                            {
                                bInclude = true;
                                break;
                            }
                        }
                        if (!bInclude)
                        {
                            System.Array.Resize(ref rSel, rSel.Length + 1);
                            rSel[rSel.Length - 1] = SelArray[i];
                        }
                    }


                    // Bubble sort from high to low, repeated until a pass makes no swap. The
                    // smallest value ends up last, and when that value is 0 it is dropped, because
                    // the drag code scans for 0 as a run boundary. Example: {3,0,5,3} becomes
                    // {3,0,5}, then {5,3,0}, then {5,3}.
                    bInclude = true;
                    while (bInclude)
                    {
                        bInclude = false;
                        for (int i = 0; i < rSel.Length - 1; i++)
                        {
                            if (rSel[i] < rSel[i + 1])
                            {
                                int n = rSel[i + 1];
                                rSel[i + 1] = rSel[i];
                                rSel[i] = n;
                                bInclude = true;
                            }
                        }
                    }

                    if (rSel[rSel.Length - 1] == 0)
                        System.Array.Resize(ref rSel, rSel.Length - 1);

                    if (selMode == SelectionMode.Row)
                    {
                        // The tidied copy replaces the field, and the method returns before the
                        // cell-block handling below.
                        iSelRow = (int[])rSel.Clone();
                        return;
                    }
                    if (selMode == SelectionMode.Column)
                    {
                        iSelCol = (int[])rSel.Clone();
                        return;
                    }

                }

                // In cells mode, drops every block that lies wholly inside the union of the other
                // blocks. selectedBlocks has one row of two corner points per block, so Length / 2
                // is the block count.
                if (selMode == SelectionMode.Cells && Focused && e.X >= (defXOffset + defRowHeaderWidth) && e.Y >= (defYOffset + defColHeaderHeight))
                {
                    Graphics g = CreateGraphics();
                    Region all = new Region();
                    Region small = new Region();
                    Point A = Point.Empty;
                    Point B = Point.Empty;

                    // For block i, the region all gathers the rectangles of every other block.
                    // Corners are put in Min/Max order first because a block may have been dragged
                    // up or left.
                    for (int i = 0; i < selectedBlocks.Length / 2; i++)
                    {
                        all.MakeEmpty();
                        small.MakeEmpty();

                        for (int j = 0; j < selectedBlocks.Length / 2; j++)
                        {
                            if (j == i)
                                continue;

                            A = new Point(System.Math.Min(selectedBlocks[j, 0].X, selectedBlocks[j, 1].X), System.Math.Min(selectedBlocks[j, 0].Y, selectedBlocks[j, 1].Y));
                            B = new Point(System.Math.Max(selectedBlocks[j, 0].X, selectedBlocks[j, 1].X), System.Math.Max(selectedBlocks[j, 0].Y, selectedBlocks[j, 1].Y));
                            all.Union(GetSelectionRectangle(A, B));
                        }

                        A = new Point(System.Math.Min(selectedBlocks[i, 0].X, selectedBlocks[i, 1].X), System.Math.Min(selectedBlocks[i, 0].Y, selectedBlocks[i, 1].Y));
                        B = new Point(System.Math.Max(selectedBlocks[i, 0].X, selectedBlocks[i, 1].X), System.Math.Max(selectedBlocks[i, 0].Y, selectedBlocks[i, 1].Y));
                        small.Union(GetSelectionRectangle(A, B));

                        // Block i intersected with the others, then XORed with block i, leaves the
                        // part of block i that no other block covers; an empty result means it is
                        // redundant. A lone block is always kept, because all is empty and the XOR
                        // returns the whole block. Region.IsEmpty needs a Graphics, which is why g
                        // is created.
                        small.Intersect(all);
                        small.Xor(GetSelectionRectangle(A, B));

                        if (small.IsEmpty(g))
                        {
                            // Copies every block except block i into an array one row shorter. The
                            // i-- makes the block that slides into slot i get tested next.
                            // Example: for (1,1)-(2,2) and (1,1)-(4,4), the first lies inside the
                            // second and is removed; the second is then alone and kept.
                            Point[,] pnts = new Point[selectedBlocks.Length / 2 - 1, 2];
                            for (int k = 0; k < selectedBlocks.Length / 2; k++)
                            {
                                if (k < i)
                                {
                                    pnts[k, 0] = new Point();
                                    pnts[k, 1] = new Point();
                                    pnts[k, 0].X = selectedBlocks[k, 0].X;
                                    pnts[k, 0].Y = selectedBlocks[k, 0].Y;
                                    pnts[k, 1].X = selectedBlocks[k, 1].X;
                                    pnts[k, 1].Y = selectedBlocks[k, 1].Y;
                                    continue;
                                }
                                if (k > i)
                                {
                                    pnts[k - 1, 0] = new Point();
                                    pnts[k - 1, 1] = new Point();
                                    pnts[k - 1, 0].X = selectedBlocks[k, 0].X;
                                    pnts[k - 1, 0].Y = selectedBlocks[k, 0].Y;
                                    pnts[k - 1, 1].X = selectedBlocks[k, 1].X;
                                    pnts[k - 1, 1].Y = selectedBlocks[k, 1].Y;
                                }
                            }
                            selectedBlocks = (Point[,])pnts.Clone();
                            i--;
                        }
                    }
                    g.Dispose();
                }

                return;
            }
        }

        /// <summary>
        /// On each pointer move: a left-button drag with a split cursor draws the resize guide
        /// line. Otherwise the hover area picks the cursor and context menu, a left-button drag
        /// extends the row, column or cell selection, or a section name tooltip is shown. Unless a
        /// branch returns early, the method ends by setting the Combine/Uncombine menu item and
        /// removing any tooltip.
        /// </summary>
        private void ReportDesigner_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && Cursor == Cursors.VSplit && Focused)
            {
                // While the pointer sits exactly on an existing column edge, no line is drawn and
                // mouseCord is left unchanged.
                for (int i = 0; i < iCurColWidth.Length / 2; i++)
                {
                    if (iCurColWidth[i, 1] == e.X)
                        return;
                }

                Graphics g = CreateGraphics();
                // DestinationInvert ignores the source and inverts a one-pixel-wide vertical strip
                // of the control from defYOffset down. Inverting the previous position a second
                // time restores it, so only one guide line is ever visible. A mouseCord of (0,0)
                // counts as empty and means no line is drawn yet.
                g.CopyFromScreen(e.X, defYOffset, e.X, defYOffset, new Size(1, Size.Height), CopyPixelOperation.DestinationInvert);

                if (!mouseCord.IsEmpty)
                    g.CopyFromScreen(mouseCord.X, defYOffset, mouseCord.X, defYOffset, new Size(1, Size.Height), CopyPixelOperation.DestinationInvert);

                g.Dispose();

                // The stored position lets the next move erase this line.
                mouseCord.X = e.X;
                mouseCord.Y = e.Y;
            }
            else if (e.Button == MouseButtons.Left && Cursor == Cursors.HSplit && Focused)
            {
                // Row version of the guide line: a horizontal one-pixel strip, skipped while the
                // pointer is on an existing row edge.
                for (int i = 0; i < iCurRowHeight.Length / 2; i++)
                {
                    if (iCurRowHeight[i, 1] == e.Y)
                        return;
                }

                Graphics g = CreateGraphics();
                g.CopyFromScreen(defXOffset, e.Y, defXOffset, e.Y, new Size(Size.Width, 1), CopyPixelOperation.DestinationInvert);

                if (!mouseCord.IsEmpty)
                    g.CopyFromScreen(defXOffset, mouseCord.Y, defXOffset, mouseCord.Y, new Size(Size.Width, 1), CopyPixelOperation.DestinationInvert);

                g.Dispose();

                mouseCord.X = e.X;
                mouseCord.Y = e.Y;
            }
            else
            {
                // Inside the grid area the ninth header menu item, the Rename entry added below,
                // is removed. It is added back when the pointer moves over the section bands left
                // of or above the grid. Checking for counts 9 and 8 keeps a single copy at most.
                if (e.X >= defXOffset && e.Y >= defYOffset)
                    if (headContextMenu.Items.Count == 9) // check for rename item
                        headContextMenu.Items.RemoveAt(8);

                // The top-left corner where the two headers meet gets only the plain arrow.
                if (e.X >= defXOffset && e.Y >= defYOffset && e.X < defXOffset + defRowHeaderWidth && e.Y < defYOffset + defColHeaderHeight)
                {
                    Cursor = Cursors.Arrow;
                }
                else if ((e.X < defXOffset || e.Y < defYOffset) && headContextMenu.Items.Count == 8)
                {
                    Cursor = Cursors.Arrow;
                    headContextMenu.Items.Add("Rename", null, OnRename);
                }
                else if (e.Button != MouseButtons.Left && e.X >= defXOffset && e.X < defXOffset + defRowHeaderWidth && Focused)
                {
                    // Over the row header with no left button, a pointer within 2 pixels above a
                    // row's bottom edge gets the HSplit cursor, which the drag and release code
                    // then treat as a row resize. Example: with an edge at 200, Y from 198 to 200
                    // matches. The scan starts at entry 1, so the edge stored in entry 0 never
                    // gives a split cursor. Each entry that does not match sets the arrow and the
                    // header menu before the scan moves on.
                    for (int i = 1; i < iCurRowHeight.Length / 2; i++)
                    {
                        if (e.Y <= iCurRowHeight[i, 1] && e.Y >= (iCurRowHeight[i, 1] - 2))
                        {
                            Cursor = Cursors.HSplit;
                            break;
                        }
                        Cursor = Cursors.Arrow;
                        ContextMenuStrip = headContextMenu;
                    }

                    // The header menu is shared by both headers. Over row headers its icons and
                    // the label of the size item switch to row variants; the column header branch
                    // switches them back.
                    headContextMenu.Items[3].Image = Configurator.Properties.Resources.PrintFormDesigner_rowSect;
                    headContextMenu.Items[4].Image = Configurator.Properties.Resources.PrintFormDesigner_rowSectE;
                    headContextMenu.Items[0].Image = Configurator.Properties.Resources.insRow;
                    headContextMenu.Items[1].Image = Configurator.Properties.Resources.PrintFormDesigner_delRow;
                    headContextMenu.Items[6].Image = Configurator.Properties.Resources.PrintFormDesigner_rowSize;
                    headContextMenu.Items[6].Text = "Height";
                }
                else if (e.Button == MouseButtons.Left && selMode != SelectionMode.Cell && selMode != SelectionMode.Cells && selMode == SelectionMode.Row && Focused && !bSelSect)
                {
                    // The row under the pointer is found from the first entry whose bottom edge is
                    // below e.Y, and entry k maps to row iStRow + k - 1. Example: with iStRow 5
                    // and the pointer in entry 3, idx is 7.
                    int idx = 0;
                    for (; idx < iCurRowHeight.Length / 2; idx++)
                    {
                        if (e.Y < iCurRowHeight[idx, 1])
                            break;
                    }
                    idx = idx + iStRow - 1;

                    Graphics g = CreateGraphics();
                    int iSelTo;

                    // iSelTo becomes the index just after the last 0 in iSelRow, or 0 when there
                    // is no 0. iSelRow[iSelTo] is the anchor of the current run, and the last
                    // element is its current end.
                    iSelTo = iSelRow.Length - 1;
                    for (; iSelTo >= 0; iSelTo--)
                    {
                        if (iSelRow[iSelTo] == 0)
                        {
                            iSelTo++;
                            break;
                        }
                    }
                    if (iSelTo < 0)
                        iSelTo = 0;

                    // When GetRowCorrection returns an array, idx moves to its first entry for a
                    // drag at or after the anchor, and to its last entry otherwise.
                    int[] pnts = combiCells.GetRowCorrection(idx);
                    if (pnts != null)
                    {
                        if (iSelRow[iSelTo] <= idx)
                            idx = pnts[0];
                        else
                            idx = pnts[pnts.Length - 1];
                    }

                    // iDir is the distance from the current end to the new row. When it is 0
                    // nothing changes and the method returns, which also skips the menu update and
                    // tooltip removal at the end.
                    int iDir = System.Math.Abs(idx - iSelRow[iSelRow.Length - 1]);

                    if (iDir == 0)
                        return;

                    // Case 1: the pointer crossed to the far side of the anchor. Each run row
                    // after the anchor goes to SelectRow with true, unless it also appears in an
                    // earlier selection before iSelTo. The run is then rebuilt from the anchor
                    // toward idx, with each new row passed to SelectRow with false. Example:
                    // iSelTo 0, run {5,6,7}, drag to 3: 4 > 2 and 5 lies between 3 and 7, so rows
                    // 6 and 7 go with true and the run becomes {5,4,3}.
                    if (iDir > (System.Math.Abs(iSelRow[iSelRow.Length - 1] - iSelRow[iSelTo]))
                             && iSelRow[iSelTo] > System.Math.Min(idx, iSelRow[iSelRow.Length - 1])
                             && iSelRow[iSelTo] < System.Math.Max(idx, iSelRow[iSelRow.Length - 1]))
                    {
                        bool bInclude = false;

                        for (int i = iSelTo + 1; i < iSelRow.Length; i++)
                        {
                            bInclude = false;

                            for (int j = 0; j < iSelTo; j++)
                            {
                                if (iSelRow[j] == iSelRow[i])
                                {
                                    bInclude = true;
                                    break;
                                }
                            }

                            if (!bInclude)
                                SelectRow(iSelRow[i], g, true);
                        }

                        // The new length, iSelTo plus the distance from the anchor plus 1, holds
                        // the rows from the anchor through idx inclusive.
                        System.Array.Resize(ref iSelRow, iSelTo + System.Math.Abs(idx - iSelRow[iSelTo]) + 1);

                        for (int i = iSelTo + 1; i < iSelRow.Length; i++)
                        {
                            if (idx >= iSelRow[iSelTo])
                                iSelRow[i] = iSelRow[i - 1] + 1;
                            else
                                iSelRow[i] = iSelRow[i - 1] - 1;

                            SelectRow(iSelRow[i], g, false);
                        }
                    }
                    else if (iDir != 0
                            && idx >= System.Math.Min(iSelRow[iSelTo], iSelRow[iSelRow.Length - 1])
                            && idx <= System.Math.Max(iSelRow[iSelTo], iSelRow[iSelRow.Length - 1]))
                    {
                        // Case 2, the run shrinks because idx lies between the anchor and the end:
                        // j is where idx sits in the run, the rows after it go to SelectRow with
                        // true, and the array is cut to end at idx. Example: run {5,6,7,8}, drag
                        // to 6: j is 1, rows 7 and 8 are released, and the run becomes {5,6}.
                        int j = 0;

                        j = iSelTo;
                        for (; j < iSelRow.Length; j++)
                        {
                            if (iSelRow[j] == idx)
                                break;
                        }

                        bool bInclude = false;

                        for (int i = j + 1; i < iSelRow.Length; i++)
                        {
                            bInclude = false;

                            for (int l = 0; l < iSelTo; l++)
                            {
                                if (iSelRow[l] == iSelRow[i])
                                {
                                    bInclude = true;
                                    break;
                                }
                            }

                            if (!bInclude)
                                SelectRow(iSelRow[i], g, true);
                        }

                        System.Array.Resize(ref iSelRow, iSelTo + System.Math.Abs(idx - iSelRow[iSelTo]) + 1);
                    }
                    else if (iDir != 0
                            && iSelRow[iSelRow.Length - 1] >= System.Math.Min(iSelRow[iSelTo], idx)
                            && iSelRow[iSelRow.Length - 1] <= System.Math.Max(iSelRow[iSelTo], idx))
                    {
                        // Case 3, the run grows because the end lies between the anchor and idx:
                        // only the new tail from the old length on is filled, one row at a time
                        // toward idx. Example: {5,6} dragged to 8 becomes {5,6,7,8}, and rows 7
                        // and 8 go to SelectRow with false.
                        int size = iSelRow.Length;

                        System.Array.Resize(ref iSelRow, iSelTo + System.Math.Abs(idx - iSelRow[iSelTo]) + 1);

                        for (int i = size; i < iSelRow.Length; i++)
                        {
                            if (idx > iSelRow[iSelTo])
                                iSelRow[i] = iSelRow[i - 1] + 1;
                            else
                                iSelRow[i] = iSelRow[i - 1] - 1;

                            SelectRow(iSelRow[i], g, false);
                        }
                    }

                    g.Dispose();
                }
                else if (e.Button != MouseButtons.Left && e.Y >= defYOffset && e.Y < defYOffset + defColHeaderHeight && Focused)
                {
                    // Column header version of the row header hover: a pointer within 2 pixels
                    // left of a column's right edge gets VSplit.
                    for (int i = 1; i < iCurColWidth.Length / 2; i++)
                    {
                        if (e.X <= iCurColWidth[i, 1] && e.X >= (iCurColWidth[i, 1] - 2))
                        {
                            Cursor = Cursors.VSplit;
                            break;
                        }
                        Cursor = Cursors.Arrow;
                        ContextMenuStrip = headContextMenu;
                    }

                    headContextMenu.Items[3].Image = Configurator.Properties.Resources.PrintFormDesigner_colSect;
                    headContextMenu.Items[4].Image = Configurator.Properties.Resources.PrintFormDesigner_colSectE;
                    headContextMenu.Items[0].Image = Configurator.Properties.Resources.insCol;
                    headContextMenu.Items[1].Image = Configurator.Properties.Resources.PrintFormDesigner_delCol;
                    headContextMenu.Items[6].Image = Configurator.Properties.Resources.PrintFormDesigner_colSize;
                    headContextMenu.Items[6].Text = "Width";
                }
                else if (e.Button == MouseButtons.Left && selMode != SelectionMode.Cell && selMode != SelectionMode.Cells && selMode == SelectionMode.Column && Focused && !bSelSect)
                {
                    // Column drag selection follows the same three cases as rows, using iSelCol,
                    // GetColCorrection and SelectCol; the column under the pointer is found from
                    // the right edges.
                    int idx = 0;

                    for (; idx < iCurColWidth.Length / 2; idx++)
                    {
                        if (e.X < iCurColWidth[idx, 1])
                            break;
                    }
                    idx = idx + iStCol - 1;

                    Graphics g = CreateGraphics();
                    int iSelTo;


                    // The anchor index is found as for rows: just after the last 0, or 0 when
                    // there is none.
                    iSelTo = iSelCol.Length - 1;
                    for (; iSelTo >= 0; iSelTo--)
                    {
                        if (iSelCol[iSelTo] == 0)
                        {
                            iSelTo++;
                            break;
                        }
                    }
                    if (iSelTo < 0)
                        iSelTo = 0;

                    int[] pnts = combiCells.GetColCorrection(idx);
                    if (pnts != null)
                    {
                        if (iSelCol[iSelTo] <= idx)
                            idx = pnts[0];
                        else
                            idx = pnts[pnts.Length - 1];
                    }

                    int iDir = System.Math.Abs(idx - iSelCol[iSelCol.Length - 1]);

                    if (iDir == 0)
                        return;

                    // Case 1 for columns: the pointer crossed the anchor, so the old run is
                    // released and rebuilt on the other side.
                    if (iDir > (System.Math.Abs(iSelCol[iSelCol.Length - 1] - iSelCol[iSelTo])) && iSelCol[iSelTo] > System.Math.Min(idx, iSelCol[iSelCol.Length - 1]) && iSelCol[iSelTo] < System.Math.Max(idx, iSelCol[iSelCol.Length - 1]))
                    {
                        bool bInclude = false;

                        for (int i = iSelTo + 1; i < iSelCol.Length; i++)
                        {
                            bInclude = false;

                            for (int j = 0; j < iSelTo; j++)
                            {
                                if (iSelCol[j] == iSelCol[i])
                                {
                                    bInclude = true;
                                    break;
                                }
                            }

                            if (!bInclude)
                                SelectCol(iSelCol[i], g, true);
                        }


                        System.Array.Resize(ref iSelCol, iSelTo + System.Math.Abs(idx - iSelCol[iSelTo]) + 1);

                        for (int i = iSelTo + 1; i < iSelCol.Length; i++)
                        {
                            if (idx >= iSelCol[iSelTo])
                                iSelCol[i] = iSelCol[i - 1] + 1;
                            else
                                iSelCol[i] = iSelCol[i - 1] - 1;

                            SelectCol(iSelCol[i], g, false);
                        }
                    }
                    else if (iDir != 0 && idx >= System.Math.Min(iSelCol[iSelTo], iSelCol[iSelCol.Length - 1]) && idx <= System.Math.Max(iSelCol[iSelTo], iSelCol[iSelCol.Length - 1]))
                    {
                        // Case 2 for columns: the run is cut back to end at idx.
                        int j = 0;
                        j = iSelTo;
                        for (; j < iSelCol.Length; j++)
                        {
                            if (iSelCol[j] == idx)
                                break;
                        }

                        bool bInclude = false;

                        for (int i = j + 1; i < iSelCol.Length; i++)
                        {
                            bInclude = false;

                            for (int l = 0; l < iSelTo; l++)
                            {
                                if (iSelCol[l] == iSelCol[i])
                                {
                                    bInclude = true;
                                    break;
                                }
                            }

                            if (!bInclude)
                                SelectCol(iSelCol[i], g, true);
                        }


                        System.Array.Resize(ref iSelCol, iSelTo + System.Math.Abs(idx - iSelCol[iSelTo]) + 1);
                    }
                    else if (iDir != 0 && iSelCol[iSelCol.Length - 1] >= System.Math.Min(iSelCol[iSelTo], idx) && iSelCol[iSelCol.Length - 1] <= System.Math.Max(iSelCol[iSelTo], idx))
                    {
                        // Case 3 for columns: the run is extended from its old length toward idx.
                        int size = iSelCol.Length;

                        System.Array.Resize(ref iSelCol, iSelTo + System.Math.Abs(idx - iSelCol[iSelTo]) + 1);

                        for (int i = size; i < iSelCol.Length; i++)
                        {
                            if (idx > iSelCol[iSelTo])
                                iSelCol[i] = iSelCol[i - 1] + 1;
                            else
                                iSelCol[i] = iSelCol[i - 1] - 1;

                            SelectCol(iSelCol[i], g, false);
                        }
                    }

                    g.Dispose();

                }
                else if (e.Button == MouseButtons.Left && (selMode == SelectionMode.Cell || selMode == SelectionMode.Cells) && Focused)
                {
                    // Ignores a pointer left of or above the grid, or at or past the left edge of
                    // the last table entry. That last column or row can run past the visible edge,
                    // so it cannot be dragged into.
                    if (e.X < defXOffset || e.Y < defYOffset || e.X >= iCurColWidth[iCurColWidth.Length / 2 - 2, 1] || e.Y >= iCurRowHeight[iCurRowHeight.Length / 2 - 2, 1])
                        return;

                    // The cell under the pointer is found the same way as rows and columns, giving
                    // grid coordinates entry + iStCol - 1 and entry + iStRow - 1.
                    Point pPos = new Point();
                    pPos.X = 0;
                    while (pPos.X < iCurColWidth.Length / 2)
                    {
                        if (e.X < iCurColWidth[pPos.X, 1])
                            break;
                        pPos.X++;
                    }
                    pPos.X = pPos.X + iStCol - 1;
                    pPos.Y = 0;
                    while (pPos.Y < iCurRowHeight.Length / 2)
                    {
                        if (e.Y < iCurRowHeight[pPos.Y, 1])
                            break;
                        pPos.Y++;
                    }
                    pPos.Y = pPos.Y + iStRow - 1;


                    // The last block in selectedBlocks is the one being dragged. When
                    // CorrectSelection returns a non-empty rectangle, its Location becomes the
                    // block start and its Right and Bottom (X + Width, Y + Height) become the end.
                    Rectangle cnrPoints = combiCells.CorrectSelection(selectedBlocks[selectedBlocks.Length / 2 - 1, 0], pPos);

                    Point srtPos = selectedBlocks[selectedBlocks.Length / 2 - 1, 0];

                    if (!cnrPoints.IsEmpty)
                    {
                        selectedBlocks[selectedBlocks.Length / 2 - 1, 0] = cnrPoints.Location;
                        pPos.X = cnrPoints.Right;
                        pPos.Y = cnrPoints.Bottom;
                    }

                    // When the start corner moved, the whole new block is repainted, padded by 3
                    // pixels on each side, and the mode becomes Cells. Otherwise
                    // RefreshCellsSelection repaints only what changed.
                    if (srtPos != selectedBlocks[selectedBlocks.Length / 2 - 1, 0])
                    {
                        Graphics g = CreateGraphics();
                        Rectangle fullReg = GetSelectionRectangle(selectedBlocks[selectedBlocks.Length / 2 - 1, 0], pPos);
                        selectedBlocks[selectedBlocks.Length / 2 - 1, 1] = pPos;
                        selMode = SelectionMode.Cells;
                        DrawFullScreen(g, new Region(new Rectangle(fullReg.Left - 3, fullReg.Top - 3, fullReg.Width + 6, fullReg.Height + 6)), true);
                        g.Dispose();
                    }
                    else
                    {
                        RefreshCellsSelection(selectedBlocks[selectedBlocks.Length / 2 - 1, 0], pPos);
                    }
                }
                else
                {
                    // Above the grid, a pointer over a column section band shows that section's
                    // name. The band runs from the left of cell iStPos to the right of cell
                    // iEdPos. Returning keeps the tooltip alive, and the null check stops it being
                    // recreated on every move. Any move that ends elsewhere reaches the disposal
                    // at the end of the method.
                    if (e.Y < defYOffset && Focused)
                    {
                        if (ColSect != null)
                            for (int i = 0; i < ColSect.Length; i++)
                            {
                                Rectangle rc = GetCellRect(new Point(ColSect[i].iStPos, 1));
                                Rectangle rc1 = GetCellRect(new Point(ColSect[i].iEdPos, 1));
                                if (e.X >= rc.Left && e.X <= rc1.Right)
                                {
                                    if (helper == null)
                                    {
                                        helper = new ToolTip();
                                        helper.Show(ColSect[i].sName, this, e.X, e.Y);
                                    }

                                    return;
                                }
                            }
                    }
                    else
                    {
                        // Left of the grid, the same tooltip logic applies to row sections along
                        // the Y axis.
                        if (e.X < defXOffset && Focused)
                        {
                            if (RowSect != null)
                                for (int i = 0; i < RowSect.Length; i++)
                                {
                                    Rectangle rc = GetCellRect(new Point(1, RowSect[i].iStPos));
                                    Rectangle rc1 = GetCellRect(new Point(1, RowSect[i].iEdPos));
                                    if (e.Y >= rc.Top && e.Y <= rc1.Bottom)
                                    {
                                        if (helper == null)
                                        {
                                            helper = new ToolTip();
                                            helper.Show(RowSect[i].sName, this, e.X, e.Y);
                                        }

                                        return;
                                    }
                                }
                        }
                        else
                        {
                            // Inside the grid with no other case matching, the plain cursor and
                            // the cell context menu apply.
                            Cursor = Cursors.Arrow;
                            ContextMenuStrip = cellContextMenu;
                        }
                    }
                }
            }

            // Cell menu item 5 toggles between Combine and Uncombine. A single cell (Cell mode and
            // one block, since each block takes two points) whose properties have iCol2 above 0
            // enables Uncombine. Otherwise Cell mode or several blocks, while item 4 is enabled,
            // shows Combine disabled.
            SCellProp cell = SCellProp.GetCellProp(pRowHead, selectedBlocks[0, 0]);
            if (cell != null && selMode == SelectionMode.Cell && cell.iCol2 > 0 && selectedBlocks.Length <= 2)
            {
                cellContextMenu.Items[5].Text = "Uncombine";
                cellContextMenu.Items[5].Enabled = true;
            }
            else if ((selMode == SelectionMode.Cell || selectedBlocks.Length > 2) && cellContextMenu.Items[4].Enabled)
            {
                cellContextMenu.Items[5].Text = "Combine";
                cellContextMenu.Items[5].Enabled = false;
            }
            else if (selMode == SelectionMode.Cells)
            {
                // For a cell range, CheckCombies decides: true shows Uncombine disabled, false
                // shows Combine enabled.
                if (combiCells.CheckCombies(selectedBlocks))
                {
                    cellContextMenu.Items[5].Text = "Uncombine";
                    cellContextMenu.Items[5].Enabled = false;
                }
                else
                {
                    cellContextMenu.Items[5].Text = "Combine";
                    cellContextMenu.Items[5].Enabled = true;
                }
            }

            // Reaching this point means no section tooltip branch returned, so any shown tooltip
            // is removed.
            if (helper != null)
            {
                helper.Dispose();
                helper = null;
            }
        }

        /// <summary>
        /// Repaints every selected block by passing the union of their rectangles to DrawFullScreen
        /// with false.
        /// </summary>
        private void RefreshCellsSelection()
        {
            Region all = new Region();
            all.MakeEmpty();

            for (int i = 0; i < selectedBlocks.Length / 2; i++)
            {
                Rectangle small = GetSelectionRectangle(selectedBlocks[i, 0], selectedBlocks[i, 1]);
                all.Union(small);
            }

            Graphics g = CreateGraphics();
            DrawFullScreen(g, all, false);
            g.Dispose();
        }

        /// <summary>
        /// Moves the end of the block that starts at stPoint to destPoint and repaints only the
        /// cells entering or leaving it, switching between Cell and Cells modes as needed.
        /// </summary>
        private void RefreshCellsSelection(Point stPoint, Point destPoint)
        {
            int idx = 0;

            idx = 0;
            // Finds the block whose start corner equals stPoint; everything below works on that
            // block.
            for (; idx < selectedBlocks.Length / 2; idx++)
            {
                if (selectedBlocks[idx, 0].Equals(stPoint))
                    break;
            }

            Rectangle st = GetSelectionRectangle(selectedBlocks[idx, 0], selectedBlocks[idx, 1]);

            // An empty rectangle for the current block means nothing is repainted and the new end
            // is not stored.
            if (st == Rectangle.Empty)
                return;

            Rectangle dest = GetSelectionRectangle(stPoint, destPoint);

            // Before the XOR, the widths and left edges get one-pixel adjustments that depend on
            // how the old and new left edges compare, and both rectangles are then widened by a
            // pixel on each side. The XOR covers only the area that differs. Example: a block over
            // columns 1 to 3 grown to columns 1 to 4 repaints column 4 and the edge pixels.
            if (st.X == dest.X && st.Width < dest.Width)
                st.Width--;
            else if (st.X == dest.X && st.Width > dest.Width)
                dest.Width--;

            if (st.X < dest.X)
            {
                dest.Location = new Point(dest.X + 1, dest.Y);
                dest.Width--;
            }
            else if (st.X > dest.X)
            {
                st.Location = new Point(st.X + 1, st.Y);
                st.Width--;
            }

            Region xorRegion = new Region(new Rectangle(st.X - 1, st.Y, st.Width + 2, st.Height));
            xorRegion.Xor(new Rectangle(dest.X - 1, dest.Y, dest.Width + 2, dest.Height));

            // The new end is stored before the repaint and the mode change.
            selectedBlocks[idx, 1] = destPoint;

            bool bWasCells = false;
            // Different start and end make a multi-cell selection. When the mode was Cell, that
            // cell's rectangle joins the region so its single-cell highlight is repainted.
            // propDlg, when present, is told the new mode.
            if (!stPoint.Equals(destPoint))
            {
                if (selMode == SelectionMode.Cell)
                {
                    Rectangle fCell = GetCellRect(stPoint);
                    if (fCell != Rectangle.Empty)
                        xorRegion.Union(fCell);
                }

                selMode = SelectionMode.Cells;
                bWasCells = true;

                if (propDlg != null)
                    propDlg.CellSelection(selMode);
            }
            else if (stPoint.Equals(destPoint) && selectedBlocks.Length <= 2 && selMode != SelectionMode.Cell)
            {
                selMode = SelectionMode.Cell;

                if (propDlg != null)
                    propDlg.CellSelection(selMode);

                xorRegion.Union(GetCellRect(selectedBlocks[0, 0]));
            }

            // After the region is drawn, the first block's start cell is redrawn with both flags
            // true after a switch to Cells, and false otherwise.
            Graphics g = CreateGraphics();
            DrawFullScreen(g, xorRegion, true);

            if (bWasCells)
                ShowSelectedCell(g, selectedBlocks[0, 0], true, true);
            else
                ShowSelectedCell(g, selectedBlocks[0, 0], false, false);

            g.Dispose();
        }

        /// <summary>
        /// Rebuilds iCurColWidth from the parameter iStCol, which hides the field of the same name.
        /// Entry 0 is the row header, with width defRowHeaderWidth and right edge defXOffset +
        /// defRowHeaderWidth. Entry u is column iStCol + u - 1, holding its width and cumulative
        /// right edge.
        /// </summary>
        private void GetCurColWidth(int iStCol)
        {
            int iSummWidth = defRowHeaderWidth;
            if (pColHead == null)
            {
                // Without pColHead, every column has the default width. The entry count is the
                // number of whole columns that fit after the header, offset and scroll bar, plus
                // 2: one for the header and one for a column that is cut off. Example: width 800,
                // header 40, offset 20, scroll bar 20, column width 80 gives 720 / 80 = 9, plus 2
                // = 11 entries.
                int len = (Size.Width - defRowHeaderWidth - defXOffset - defSBarSize) / defColWidth + 2;
                iCurColWidth = new int[len, 2];
                iCurColWidth[0, 0] = defRowHeaderWidth;
                iCurColWidth[0, 1] = defXOffset + defRowHeaderWidth;
                for (int i = 1; i < len; i++)
                {
                    iCurColWidth[i, 0] = defColWidth;
                    iCurColWidth[i, 1] = iCurColWidth[i - 1, 1] + defColWidth;
                }
                return;
            }

            iSummWidth = defRowHeaderWidth;
            int[] arWidth = new[] { defRowHeaderWidth };
            int u = 0;
            bool bFound = false;
            // With pColHead, columns are appended one at a time until the summed widths, header
            // included, exceed the width less the offset and scroll bar, so the last column
            // usually runs past the visible edge. Each width comes from the pColHead entry whose
            // index matches the column number, found by a linear search, or defColWidth when there
            // is no such entry.
            while (iSummWidth <= Size.Width - defXOffset - defSBarSize)
            {
                bFound = false;
                u++;

                System.Array.Resize(ref arWidth, arWidth.Length + 1);

                for (int i = 0; i < pColHead.Length; i++)
                {
                    if (pColHead[i].index == (u - 1 + iStCol))
                    {
                        iSummWidth += pColHead[i].iWidth;
                        arWidth[arWidth.Length - 1] = pColHead[i].iWidth;
                        bFound = true;
                        break;
                    }
                }

                if (!bFound)
                {
                    iSummWidth += defColWidth;
                    arWidth[arWidth.Length - 1] = defColWidth;
                }
            }

            // The widths become the table, with each right edge equal to the previous edge plus
            // that entry's width.
            iCurColWidth = new int[arWidth.Length, 2];
            iCurColWidth[0, 0] = defRowHeaderWidth;
            iCurColWidth[0, 1] = defXOffset + defRowHeaderWidth;
            for (u = 1; u < arWidth.Length; u++)
            {
                iCurColWidth[u, 0] = arWidth[u];
                iCurColWidth[u, 1] = iCurColWidth[u - 1, 1] + arWidth[u];
            }
        }
    }
}
