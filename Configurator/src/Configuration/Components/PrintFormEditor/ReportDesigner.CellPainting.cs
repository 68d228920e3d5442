/*
 * Paints the report designer's grid and erases its selection highlights. Column and row geometry
 * live in two n-by-2 tables, iCurColWidth and iCurRowHeight. In each, entry 0 is the header band
 * and entry k stands for grid column or row iStart + k - 1; column 0 holds the size and column 1
 * the cumulative far edge in pixels. DrawColumnHeaders refreshes the column table and
 * DrawRowHeaders refreshes the row table, but DrawRowHeaders also reads iCurColWidth as it stands,
 * so column widths must already be current. The invalidation checks test the Graphics clip against
 * these tables, the invert flag swaps every colour for its RGB complement, selection clearing
 * repaints from screenImg, and scrolling moves iStRow/iStCol and repaints the whole control.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Configurator.Configuration.Components.PrintFormEditor
{
    public partial class ReportDesigner : UserControl
    {
        #region Private functions
        /// <summary>
        /// Calculate current row heights in pixels
        /// </summary>
        /// <param name="iStRow">Top row index</param>
        private void GetCurRowHeight(int iStRow)
        {
            // Entry 0 is always the column-header band; the real rows start at entry 1 and map to
            // grid row iStRow + k - 1.
            int iCurSize = defColHeaderHeight;
            if (pRowHead == null)
            {
                // With no custom rows every row has defRowHeight, so the count comes straight from
                // the free height plus two, one slot for the header entry and one for a partly
                // visible last row. With, say, height 400, header 20, offset 10, scrollbar 17 and
                // row height 18: (400 - 20 - 10 - 17) / 18 = 19, plus 2 gives 21 entries.
                int iRowNumber = (Size.Height - defColHeaderHeight - defYOffset - defSBarSize) / defRowHeight + 2;
                iCurRowHeight = new int[iRowNumber, 2];
                // The header's far edge includes defYOffset, so every later cumulative edge is an
                // absolute y coordinate in the control.
                iCurRowHeight[0, 0] = defColHeaderHeight;
                iCurRowHeight[0, 1] = defColHeaderHeight + defYOffset;
                for (int i = 1; i < iRowNumber; i++)
                {
                    iCurRowHeight[i, 0] = defRowHeight;
                    iCurRowHeight[i, 1] = iCurRowHeight[i - 1, 1] + defRowHeight;
                }
                return;
            }
            // Custom-height path: grows the sizes list one row at a time, so the number of entries
            // depends on the actual heights rather than a fixed division.
            iCurSize = defColHeaderHeight;
            int[] iSizes = new int[1];
            iSizes[0] = defColHeaderHeight;
            int iRow = 0;
            bool bRowFound = false;
            // The test runs before a row is added, so the last row appended always pushes iCurSize
            // past the visible limit, giving a final row that reaches below the bottom edge.
            while (iCurSize <= Size.Height - defYOffset - defSBarSize)
            {
                bRowFound = false;
                iRow++;
                Array.Resize<int>(ref iSizes, iSizes.Length + 1);
                // Linear search for a row definition whose index equals the grid row being placed;
                // e.g. with iStRow 5 and a definition for index 6 of height 40, the second pass
                // (iRow 2) takes 40.
                for (int j = 0; j < pRowHead.Length; j++)
                {
                    if (pRowHead[j].index == iRow - 1 + iStRow)
                    {
                        iCurSize += pRowHead[j].iHeight;
                        iSizes[iSizes.Length - 1] = pRowHead[j].iHeight;
                        bRowFound = true;
                        break;
                    }
                }
                // Rows with no definition, or when no entry matches, fall back to defRowHeight.
                if (!bRowFound)
                {
                    iCurSize += defRowHeight;
                    iSizes[iSizes.Length - 1] = defRowHeight;
                }
            }
            // Converts the plain size list into the same size/cumulative-edge layout the default
            // path builds, with iSizes[0] replaced by the header entry.
            iCurRowHeight = new int[iSizes.Length, 2];
            iCurRowHeight[0, 0] = defColHeaderHeight;
            iCurRowHeight[0, 1] = defColHeaderHeight + defYOffset;
            for (int i = 1; i < iSizes.Length; i++)
            {
                iCurRowHeight[i, 0] = iSizes[i];
                iCurRowHeight[i, 1] = iCurRowHeight[i - 1, 1] + iSizes[i];
            }
        }
        /// <summary>
        /// Draw column headers
        /// </summary>
        /// <param name="g">Graphics object</param>
        /// <param name="iStartCol">Index of first column</param>
        private void DrawColumnHeaders(Graphics g, int iStartCol, bool invert)
        {
            // Fills iCurColWidth for the current first column; everything below indexes that
            // table.
            GetCurColWidth(iStartCol);
            // A fully transparent default background is painted as white instead.
            Color currentBackColor = this.defBkCol.A != 0
                                        ? this.defBkCol
                                        : Color.White;
            // Clears the cell area right of the row headers and below the column headers, stopping
            // short of the scrollbars, before columns and grid lines are drawn over it.
            if (!invert)
            {
                g.FillRectangle(new SolidBrush(currentBackColor), new Rectangle(defXOffset + defRowHeaderWidth, defYOffset + defColHeaderHeight, Width - defXOffset - defRowHeaderWidth - defSBarSize, Height - defYOffset - defColHeaderHeight - defSBarSize));
            }
            else
            {
                g.FillRectangle(new SolidBrush(Color.FromArgb(255 - currentBackColor.R, 255 - currentBackColor.G, 255 - currentBackColor.B)), new Rectangle(defXOffset + defRowHeaderWidth, 
                                defYOffset + defColHeaderHeight, 
                                Width - defXOffset - defRowHeaderWidth - defSBarSize,
                                Height - defYOffset - defColHeaderHeight - defSBarSize));
            }

            // One colour slot per column entry; slots stay Color.Empty where no column definition
            // supplies a colour.
            Color[] colorsCol = new Color[iCurColWidth.Length / 2];
            if (pColHead != null)
            {
                for (int i = 0; i < pColHead.Length; i++)
                {
                    // Only definitions inside the visible column span are kept; a definition for
                    // column c lands in slot c - iStartCol + 1, matching the table's entry
                    // numbering.
                    if (pColHead[i].index >= iStCol && pColHead[i].index < iCurColWidth.Length / 2 + iStCol - 2)
                    {
                        colorsCol[pColHead[i].index - iStartCol + 1] = pColHead[i].bkCol;
                    }
                }
            }

            // Builds a region from the current clip so the corner gradient is only drawn when the
            // repaint actually touches the top-left corner box.
            Region cr = new Region();
            cr.MakeEmpty();
            cr.Union(g.Clip);
            // The corner box is where the row-header strip meets the column-header band.
            cr.Intersect(new Rectangle(0, 0, defXOffset + defRowHeaderWidth, defYOffset + defColHeaderHeight));
            if (!cr.IsEmpty(g))
            {
                // Outline of the corner cell: straight left edge, quarter-circle rounding at the
                // top-left, then straight top, right and bottom edges.
                GraphicsPath myPath = new GraphicsPath();
                myPath.StartFigure();
                myPath.AddLine(defXOffset, defYOffset + defColHeaderHeight, defXOffset, defYOffset + defColHeaderHeight / 2);
                myPath.AddArc(defXOffset, defYOffset, defColHeaderHeight / 2, defColHeaderHeight / 2, 180, 90);
                myPath.AddLine(defXOffset + defColHeaderHeight / 2, defYOffset, defXOffset + defRowHeaderWidth, defYOffset);
                myPath.AddLine(defXOffset + defRowHeaderWidth, defYOffset, defXOffset + defRowHeaderWidth, defYOffset + defColHeaderHeight);
                myPath.AddLine(defXOffset + defRowHeaderWidth, defYOffset + defColHeaderHeight, defXOffset, defYOffset + defColHeaderHeight);
                myPath.CloseFigure();
                // The gradient is centred on the corner's bottom-right point, so it fades from
                // that point toward the rounded outline; inverted mode uses darker colours and a
                // black surround.
                PathGradientBrush pgb = new PathGradientBrush(myPath);
                if (!invert)
                {
                    pgb.CenterColor = System.Drawing.Color.FromArgb(180, 180, 150);
                }
                else
                {
                    pgb.CenterColor = System.Drawing.Color.FromArgb(75, 75, 105);
                    Color[] surface = new Color[] { System.Drawing.Color.Black };
                    pgb.SurroundColors = surface;
                }
                // CenterPoint is set after the colours so the path's computed centre is replaced
                // by the inner corner.
                pgb.CenterPoint = new PointF((float)(defXOffset + defRowHeaderWidth), (float)(defYOffset + defColHeaderHeight));
                g.FillRectangle(pgb, new Rectangle(defXOffset, defYOffset, defRowHeaderWidth, defColHeaderHeight));
            }
            // A left border line for the header band is drawn only when RowSect is null.
            if (RowSect == null)
            {
                if (!invert)
                {
                    g.DrawLine(System.Drawing.Pens.Gray, defXOffset, defYOffset, defXOffset, defYOffset + defColHeaderHeight);
                }
                else
                {
                    g.DrawLine(new Pen(Color.FromArgb(255 - Color.Gray.R, 255 - Color.Gray.G, 255 - Color.Gray.B)), defXOffset, defYOffset, defXOffset, defYOffset + defColHeaderHeight);
                }
            }

            // Iterates n - 1 entries, so the header cell for entry i + 1 is always reachable
            // without going past the table.
            for (int i = 0; i < iCurColWidth.Length / 2 - 1; i++)
            {
                // Entry 0 is the row-header strip and is never filled; a coloured column is
                // painted one pixel inside its left boundary and down to the bottom of the
                // control.
                if (i > 0 && colorsCol[i] != Color.Empty)
                {
                    if (!invert)
                    {
                        g.FillRectangle(new SolidBrush(colorsCol[i]), (iCurColWidth[i - 1, 1] + 1), 
                                        defYOffset + defColHeaderHeight, 
                                        iCurColWidth[i, 0] - 1, 
                                        (Height - defYOffset - defColHeaderHeight));
                    }
                    else
                    {
                        g.FillRectangle(new SolidBrush(Color.FromArgb(255 - colorsCol[i].R, 255 - colorsCol[i].G, 255 - colorsCol[i].B)), (iCurColWidth[i - 1, 1] + 1), 
                                        defYOffset + defColHeaderHeight, 
                                        iCurColWidth[i, 0] - 1, 
                                        (Height - defYOffset - defColHeaderHeight));
                    }
                }

                // Labels are centred both ways inside each header cell.
                StringFormat stringFormat = new StringFormat();
                stringFormat.Alignment = StringAlignment.Center;
                stringFormat.LineAlignment = StringAlignment.Center;
                if (!invert)
                {
                    // Vertical grid line at the far edge of entry i, running from the top of the
                    // header band to the bottom of the control.
                    g.DrawLine(System.Drawing.Pens.LightGray, new Point(iCurColWidth[i, 1], defYOffset), new Point(iCurColWidth[i, 1], Size.Height));
                    // Header cell for entry i + 1 starts one pixel right of that line and is one
                    // pixel narrower than the column, so the grid line stays visible; the gradient
                    // runs bottom to top.
                    g.FillRectangle(new LinearGradientBrush(new Point(0, defYOffset + defColHeaderHeight), new Point(0, defYOffset), System.Drawing.Color.FromArgb(180, 180, 150), System.Drawing.Color.White),
                        new Rectangle(iCurColWidth[i, 1] + 1, defYOffset, iCurColWidth[i + 1, 0] - 1, defColHeaderHeight));
                    // Entry i + 1 stands for column iStartCol + i, which is the number printed.
                    g.DrawString((iStartCol + i).ToString(), new Font(FontFamily.GenericSansSerif, 8, FontStyle.Bold), new SolidBrush(Color.Black),
                        new RectangleF(iCurColWidth[i, 1] + 1, defYOffset, iCurColWidth[i + 1, 0] - 1, defColHeaderHeight), stringFormat);
                }
                else
                {
                    g.DrawLine(new Pen(Color.FromArgb(255 - Color.LightGray.R, 255 - Color.LightGray.G, 255 - Color.LightGray.B)), 
                                new Point(iCurColWidth[i, 1], defYOffset), 
                                new Point(iCurColWidth[i, 1], Size.Height));
                    g.FillRectangle(new LinearGradientBrush(new Point(0, defYOffset + defColHeaderHeight), new Point(0, defYOffset), System.Drawing.Color.FromArgb(75, 75, 105), System.Drawing.Color.Black),
                        new Rectangle(iCurColWidth[i, 1] + 1, defYOffset, iCurColWidth[i + 1, 0] - 1, defColHeaderHeight));
                    g.DrawString((iStartCol + i).ToString(), new Font(FontFamily.GenericSansSerif, 8, FontStyle.Bold), new SolidBrush(Color.White),
                        new RectangleF(iCurColWidth[i, 1] + 1, defYOffset, iCurColWidth[i + 1, 0] - 1, defColHeaderHeight), stringFormat);
                }
            }
        }
        /// <summary>
        /// Draw row headers
        /// </summary>
        /// <param name="g">Graphics object </param>
        /// <param name="iStartRow">Index of first row</param>
        private void DrawRowHeaders(Graphics g, int iStartRow, Boolean invert)
        {
            // Refreshes iCurRowHeight for the current first row; the column table is used as
            // already filled.
            GetCurRowHeight(iStartRow);
            // Same slot layout as the column colours: grid row r goes to slot r - iStartRow + 1.
            Color[] colorsRow = new Color[iCurRowHeight.Length / 2];
            if (pRowHead != null)
            {
                for (int i = 0; i < pRowHead.Length; i++)
                {
                    // Only definitions inside the visible row span get a slot.
                    if (pRowHead[i].index >= iStRow && pRowHead[i].index < iCurRowHeight.Length / 2 + iStRow - 2)
                    {
                        colorsRow[pRowHead[i].index - iStartRow + 1] = pRowHead[i].bkCol;
                    }
                }
            }
            // Runs for n - 1 entries so that header cell i + 1 always exists in the table.
            for (int i = 0; i < iCurRowHeight.Length / 2 - 1; i++)
            {
                // A coloured row band is painted right of the row headers across the full width,
                // one pixel below the previous row's edge; transparent colours are skipped even
                // when the slot is set.
                if (i > 0 && colorsRow[i] != Color.Empty)
                {
                    if (!invert && colorsRow[i].A != 0)
                    {
                        g.FillRectangle(new SolidBrush(colorsRow[i]), defXOffset + defRowHeaderWidth, iCurRowHeight[i - 1, 1] + 1, Width - defXOffset - defRowHeaderWidth, iCurRowHeight[i, 0] - 1);
                    }
                    else if (invert && colorsRow[i].A != 0)
                    {
                        g.FillRectangle(new SolidBrush(Color.FromArgb(255 - colorsRow[i].R, 255 - colorsRow[i].G, 255 - colorsRow[i].B)),
                                defXOffset + defRowHeaderWidth,
                                iCurRowHeight[i - 1, 1] + 1,
                                Width - defXOffset - defRowHeaderWidth,
                                iCurRowHeight[i, 0] - 1);
                    }

                    // The band fill covers the vertical grid lines, so they are redrawn across
                    // this row's height at every column edge.
                    for (int j = 0; j < iCurColWidth.Length / 2; j++)
                    {
                        if (!invert)
                        {
                            g.DrawLine( System.Drawing.Pens.LightGray,
                                        iCurColWidth[j, 1], 
                                        iCurRowHeight[i - 1, 1],
                                        iCurColWidth[j, 1],
                                        iCurRowHeight[i, 1]);
                        }
                        else
                        {
                            g.DrawLine(new Pen(Color.FromArgb(255 - Color.LightGray.R, 255 - Color.LightGray.G, 255 - Color.LightGray.B)), iCurColWidth[j, 1],
                                                                                        iCurRowHeight[i - 1, 1],
                                                                                        iCurColWidth[j, 1],
                                                                                        iCurRowHeight[i, 1]);
                        }
                    }
                }

                StringFormat stringFormat = new StringFormat();
                stringFormat.Alignment = StringAlignment.Center;
                stringFormat.LineAlignment = StringAlignment.Center;
                if (!invert)
                {
                    // Horizontal grid line at the bottom edge of entry i, spanning from the left
                    // offset to the right edge of the control.
                    g.DrawLine(System.Drawing.Pens.LightGray, new Point(defXOffset, iCurRowHeight[i, 1]), new Point(Size.Width, iCurRowHeight[i, 1]));
                    // Row header cell for entry i + 1, with the gradient running right to left,
                    // one pixel below the grid line.
                    g.FillRectangle(new LinearGradientBrush(new Point(defXOffset + defRowHeaderWidth, 0),
                                                            new Point(defXOffset, 0), Color.FromArgb(180, 180, 150), Color.White),
                                                            new Rectangle(defXOffset, iCurRowHeight[i, 1] + 1, defRowHeaderWidth, iCurRowHeight[i + 1, 0] - 1));


                    // Entry i + 1 stands for row iStartRow + i, which is the label drawn.
                    g.DrawString((iStartRow + i).ToString(), new Font(FontFamily.GenericSansSerif, 8, FontStyle.Bold), new SolidBrush(Color.Black),
                        new RectangleF(defXOffset, iCurRowHeight[i, 1] + 1, defRowHeaderWidth, iCurRowHeight[i + 1, 0] - 1), stringFormat);
                }
                else
                {
                    g.DrawLine(new Pen(Color.FromArgb(255 - Color.LightGray.R, 255 - Color.LightGray.G, 255 - Color.LightGray.B)), new Point(defXOffset, iCurRowHeight[i, 1]), new Point(Size.Width, iCurRowHeight[i, 1]));
                    g.FillRectangle(new LinearGradientBrush(new Point(defXOffset + defRowHeaderWidth, 0), 
                                                            new Point(defXOffset, 0), 
                                                            Color.FromArgb(75, 75, 105), 
                                                            Color.Black),
                                                            new Rectangle(defXOffset, 
                                                                          iCurRowHeight[i, 1] + 1, 
                                                                          defRowHeaderWidth, 
                                                                          iCurRowHeight[i + 1, 0] - 1)); 
                    g.DrawString((iStartRow + i).ToString(), 
                    new Font(FontFamily.GenericSansSerif, 8, FontStyle.Bold), 
                    new SolidBrush(System.Drawing.Color.White),
                        new RectangleF(defXOffset, iCurRowHeight[i, 1] + 1, defRowHeaderWidth, iCurRowHeight[i + 1, 0] - 1), stringFormat);
                }
                
            }
            // Records the top-left grid position of each merged block already drawn in this pass,
            // so its other member cells do not draw it again.
            Point[] MatchedRowDef = new Point[0];
            if (pRowHead != null)
            {
                for (int i = 0; i < pRowHead.Length; i++)
                {
                    // Row definitions are handled only when visible, when they have cells and when
                    // the clip touches their band; the bound keeps index - iStRow + 1 at most n -
                    // 2.
                    if (pRowHead[i].index >= iStRow && pRowHead[i].index <= iStRow + iCurRowHeight.Length / 2 - 3 && pRowHead[i].rowCellsHead != null && CheckRowInvalidation(pRowHead[i].index, g))
                    {
                        SCellProp[] rowCellsHead = pRowHead[i].rowCellsHead;
                        if (rowCellsHead != null)
                        {
                            // Loops over the cell definitions of one row; i and j are array
                            // positions, not grid coordinates, which is what CheckCellInvalidation
                            // expects.
                            for (int j = 0; j < pRowHead[i].rowCellsHead.Length; j++)
                            {
                                // The column test mirrors the row test, so only visible cells
                                // whose rectangle meets the clip are painted.
                                if (rowCellsHead[j].iCol >= iStCol && rowCellsHead[j].iCol <= iStCol + iCurColWidth.Length / 2 - 3 && CheckCellInvalidation(i, j, g))
                                {
                                    Rectangle cellSelRect = new Rectangle();
                                    SCellProp scpHead = null;
                                    // A cell belongs to a merged block either as a Combined
                                    // member, whose iCol2/iRow2 name the block's owning cell, or
                                    // as the owner itself, whose iCol2 is positive and gives the
                                    // far corner.
                                    if ((rowCellsHead[j].cellType & SCellProp.CellType.Combined) == SCellProp.CellType.Combined || rowCellsHead[j].iCol2 > 0)
                                    {
                                        bool bCont = false;
                                        // A member cell is skipped when its owner's position is
                                        // already in MatchedRowDef, which is how each block is
                                        // painted only once.
                                        for (int xx = 0; xx < MatchedRowDef.Length; xx++)
                                        {
                                            if (MatchedRowDef[xx].X == rowCellsHead[j].iCol2 && MatchedRowDef[xx].Y == rowCellsHead[j].iRow2)
                                            {
                                                bCont = true;
                                                break;
                                            }
                                        }
                                        if (bCont)
                                        {
                                            continue;
                                        }

                                        Point preqIndex = new Point();
                                        // Members locate their owner through GetCellInd with the
                                        // owner's grid position; an owner uses its own array
                                        // position.
                                        if ((rowCellsHead[j].cellType & SCellProp.CellType.Combined) == SCellProp.CellType.Combined)
                                        {
                                            preqIndex = SCellProp.GetCellInd(pRowHead, new Point(rowCellsHead[j].iCol2, rowCellsHead[j].iRow2));
                                        }
                                        else if (rowCellsHead[j].iCol2 > 0)
                                        {
                                            // Owner case: preqIndex holds the row-definition and
                                            // cell-definition array positions, not column/row
                                            // numbers.
                                            preqIndex = new Point(i, j);
                                        }
                                        // The block rectangle spans from the owner's start cell to
                                        // its stored far corner.
                                        cellSelRect = GetSelectionRectangle(new Point(pRowHead[preqIndex.X].rowCellsHead[preqIndex.Y].iCol, pRowHead[preqIndex.X].rowCellsHead[preqIndex.Y].iRow),
                                                                                                            new Point(pRowHead[preqIndex.X].rowCellsHead[preqIndex.Y].iCol2, pRowHead[preqIndex.X].rowCellsHead[preqIndex.Y].iRow2));
                                        scpHead = pRowHead[preqIndex.X].rowCellsHead[preqIndex.Y];
                                        // The clip is removed so a block that is only partly
                                        // inside the invalid area is still painted whole.
                                        g.ResetClip();
                                        // Moves the left edge one pixel right, matching the
                                        // one-pixel gap other fills leave beside grid lines.
                                        cellSelRect.X += 1;
                                        cellSelRect.Width -= 1;
                                        // The owner's position is recorded before drawing so
                                        // remaining members of the same block are skipped.
                                        Array.Resize<Point>(ref MatchedRowDef, MatchedRowDef.Length + 1);
                                        MatchedRowDef[MatchedRowDef.Length - 1] = new Point(pRowHead[preqIndex.X].rowCellsHead[preqIndex.Y].iCol, pRowHead[preqIndex.X].rowCellsHead[preqIndex.Y].iRow);
                                        // A transparent owner colour is resolved once, from the
                                        // row colour, else the column colour, else white, and
                                        // written back into the owner's definition, so later
                                        // paints find it already opaque.
                                        if (pRowHead[preqIndex.X].rowCellsHead[preqIndex.Y].bkCol.A == 0)
                                        {
                                            if (pRowHead[preqIndex.X].bkCol.A != 0)
                                            {
                                                pRowHead[preqIndex.X].rowCellsHead[preqIndex.Y].bkCol = pRowHead[preqIndex.X].bkCol;
                                            }
                                            else
                                            {
                                                Color colcheck = GetColumnColor(pRowHead[preqIndex.X].rowCellsHead[preqIndex.Y].iCol);
                                                if (colcheck.A != 0)
                                                {
                                                    pRowHead[preqIndex.X].rowCellsHead[preqIndex.Y].bkCol = colcheck;
                                                }
                                                else
                                                {
                                                    pRowHead[preqIndex.X].rowCellsHead[preqIndex.Y].bkCol = System.Drawing.Color.White;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Unmerged cell: its rectangle comes from its own column
                                        // and the row definition's grid index.
                                        cellSelRect = GetCellRect(new Point(rowCellsHead[j].iCol, pRowHead[i].index));
                                    }
                                    if (!invert)
                                    {
                                        // A cell is filled when its colour is opaque, or always
                                        // for a merged block, where a transparent member colour
                                        // falls back to an opaque defBkCol.
                                        if (rowCellsHead[j].bkCol.A != 0 || scpHead != null)
                                        {
                                            System.Drawing.Color c = rowCellsHead[j].bkCol;
                                            // This tests the current cell's colour, not the
                                            // owner's, so a member with its own colour keeps it.
                                            if (scpHead != null && rowCellsHead[j].bkCol.A == 0)
                                            {
                                                c = System.Drawing.Color.FromArgb(255, defBkCol);
                                            }
                                            g.FillRectangle(new SolidBrush(c),
                                                cellSelRect.X + 1, cellSelRect.Y + 1, cellSelRect.Width - 1, cellSelRect.Height - 1);
                                        }
                                    } else if(invert)
                                    {
                                        if (rowCellsHead[j].bkCol.A != 0 || scpHead != null)
                                        {
                                            // Inverted mode fills with the complement of each
                                            // channel; FromArgb with three values yields an opaque
                                            // colour.
                                            System.Drawing.Color c = Color.FromArgb(255 - rowCellsHead[j].bkCol.R,
                                                                                                255 - rowCellsHead[j].bkCol.G,
                                                                                                255 - rowCellsHead[j].bkCol.B);

                                            if (scpHead != null && rowCellsHead[j].bkCol.A == 0)
                                            {
                                                c = System.Drawing.Color.FromArgb(255, 255 - defBkCol.R, 255 - defBkCol.G, 255 - defBkCol.B);
                                            }
                                            g.FillRectangle(new SolidBrush(c),
                                            cellSelRect.X + 1, cellSelRect.Y + 1, cellSelRect.Width - 1, cellSelRect.Height - 1);
                                        }
                                    }
                                    // Only when the flags are exactly NoClip plus NoWrap is text
                                    // drawn from an anchor point, so it can spill sideways past
                                    // the cell instead of wrapping inside it.
                                    if (rowCellsHead[j].cellFormat.FormatFlags == (StringFormatFlags.NoClip | StringFormatFlags.NoWrap))
                                    {
                                        int clipXPos = 0;
                                        int clipYPos = 0;
                                        // The anchor x follows horizontal alignment: left edge,
                                        // centre, or last pixel column of the rectangle.
                                        switch (rowCellsHead[j].cellFormat.Alignment)
                                        {
                                            case StringAlignment.Near:
                                                clipXPos = cellSelRect.X;
                                                break;
                                            case StringAlignment.Center:
                                                clipXPos = cellSelRect.X + cellSelRect.Width / 2;
                                                break;
                                            case StringAlignment.Far:
                                                clipXPos = cellSelRect.X + cellSelRect.Width - 1;
                                                break;
                                        }
                                        // The anchor y follows vertical alignment in the same way.
                                        switch (rowCellsHead[j].cellFormat.LineAlignment)
                                        {
                                            case StringAlignment.Near:
                                                clipYPos = cellSelRect.Y;
                                                break;
                                            case StringAlignment.Center:
                                                clipYPos = cellSelRect.Y + cellSelRect.Height / 2;
                                                break;
                                            case StringAlignment.Far:
                                                clipYPos = cellSelRect.Y + cellSelRect.Height - 1;
                                                break;
                                        }
                                        // The clip spans the full control width but only the
                                        // cell's rows, so overflowing text may cross neighbouring
                                        // columns but never rows above or below.
                                        g.SetClip(new Rectangle(0, cellSelRect.Y, Width, cellSelRect.Height));
                                        if(!invert)
                                            g.DrawString(new string(rowCellsHead[j].cellData), rowCellsHead[j].cellFont, new SolidBrush(rowCellsHead[j].textCol), new Point(clipXPos, clipYPos), rowCellsHead[j].cellFormat);
                                        else
                                           g.DrawString(new string(rowCellsHead[j].cellData), rowCellsHead[j].cellFont, 
                                               new SolidBrush(Color.FromArgb(255 - rowCellsHead[j].textCol.R, 255 - rowCellsHead[j].textCol.G, 255 - rowCellsHead[j].textCol.B)), 
                                               new Point(clipXPos, clipYPos), rowCellsHead[j].cellFormat);
                                        g.ResetClip();
                                    }
                                    else
                                    {
                                        // Otherwise text is laid out inside the rectangle, where
                                        // the format's own wrapping and clipping apply.
                                        if (!invert)
                                            g.DrawString(new string(rowCellsHead[j].cellData), rowCellsHead[j].cellFont, new SolidBrush(rowCellsHead[j].textCol), cellSelRect, rowCellsHead[j].cellFormat);
                                        else
                                            g.DrawString(new string(rowCellsHead[j].cellData), rowCellsHead[j].cellFont,
                                               new SolidBrush(Color.FromArgb(255 - rowCellsHead[j].textCol.R, 255 - rowCellsHead[j].textCol.G, 255 - rowCellsHead[j].textCol.B)),
                                               cellSelRect, rowCellsHead[j].cellFormat);
                                    }
                                    Pen pn = new Pen(System.Drawing.Color.Transparent);
                                    // Borders of a merged block come from its owner, so every
                                    // member shows the same frame.
                                    SCellProp showedCell = rowCellsHead[j];
                                    if (scpHead != null)
                                    {
                                        showedCell = scpHead;
                                    }
                                    // Index 0 is the top, 1 the bottom, 2 the left and 3 the right
                                    // border; a zero width means no line for that side.
                                    for (int r = 0; r < 4; r++)
                                    {
                                        if (showedCell.bFrame[r] != 0)
                                        {
                                            if (!invert)
                                            {
                                                pn = new Pen(showedCell.frmCol, showedCell.bFrame[r]);
                                            }
                                            else
                                            {
                                                pn = new Pen(Color.FromArgb(255 - showedCell.frmCol.R, 255 - showedCell.frmCol.G, 255 - showedCell.frmCol.B), showedCell.bFrame[r]);
                                            }
                                            pn.DashStyle = showedCell.frameStyle[r];
                                            switch (r)
                                            {
                                                case 0:
                                                    // Horizontal borders are stretched by width - 1 at
                                                    // both ends, so a thick top or bottom line meets the
                                                    // side lines at the corners; e.g. width 3 extends
                                                    // each end by 2 pixels.
                                                    g.DrawLine(pn, new Point(cellSelRect.X - showedCell.bFrame[r] + 1, cellSelRect.Y), new Point(cellSelRect.X + cellSelRect.Width + showedCell.bFrame[r] - 1, cellSelRect.Y));
                                                    break;
                                                case 1:
                                                    g.DrawLine(pn, new Point(cellSelRect.X - showedCell.bFrame[r] + 1, cellSelRect.Y + cellSelRect.Height), new Point(cellSelRect.X + cellSelRect.Width + showedCell.bFrame[r] - 1, cellSelRect.Y + cellSelRect.Height));
                                                    break;
                                                case 2:
                                                    g.DrawLine(pn, new Point(cellSelRect.X, cellSelRect.Y), new Point(cellSelRect.X, cellSelRect.Y + cellSelRect.Height));
                                                    break;
                                                case 3:
                                                    g.DrawLine(pn, new Point(cellSelRect.X + cellSelRect.Width, cellSelRect.Y), new Point(cellSelRect.X + cellSelRect.Width, cellSelRect.Y + cellSelRect.Height));
                                                    break;
                                            }
                                        }
                                    }
                                    pn.Dispose();
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Looks up a column's background by grid index. It stops at the first definition with a
        /// larger index, so it expects pColHead sorted by ascending index, and returns Transparent
        /// when there is no match or no definitions.
        /// </summary>
        private Color GetColumnColor(int index)
        {
            if (pColHead == null)
            {
                return Color.Transparent;
            }
            for (int i = 0; i < pColHead.Length; i++)
            {
                if (pColHead[i].index == index)
                {
                    return pColHead[i].bkCol;
                }
                if (pColHead[i].index > index)
                {
                    return Color.Transparent;
                }
            }
            return Color.Transparent;
        }
        /// <summary>
        /// Check if certain row needs repaint
        /// </summary>
        private bool CheckRowInvalidation(int index, Graphics g)
        {
            bool bMatch = false;
            // Rows outside the visible span are reported as not needing a repaint; the bound keeps
            // both table lookups below inside the array.
            if (index < iStRow || index > (iStRow + iCurRowHeight.Length / 2 - 3))
            {
                return bMatch;
            }
            Region r = new Region();
            r.MakeEmpty();
            r.Union(g.Clip);
            // The row's top is the previous entry's cumulative edge and its bottom is its own;
            // e.g. with iStRow 4, row 6 uses entries 2 and 3.
            int iStart = iCurRowHeight[index - iStRow, 1];
            int iEnd = iCurRowHeight[index - iStRow + 1, 1];
            // The test band runs from the left offset to just before the vertical scrollbar.
            Rectangle testRect = new Rectangle(defXOffset, iStart, Width - defXOffset - defSBarSize, iEnd - iStart);
            r.Intersect(testRect);
            if (!r.IsEmpty(g))
            {
                bMatch = true;
            }
            return bMatch;
        }
        /// <summary>
        /// Check if certain cell needs repaint
        /// </summary>
        private bool CheckCellInvalidation(int iRow, int iCol, Graphics g)
        {
            bool bMatch = false;
            // iRow and iCol are array positions in pRowHead and its cell list; positions that are
            // out of range or missing give false instead of throwing.
            if (pRowHead == null || iRow >= pRowHead.Length || pRowHead[iRow].rowCellsHead == null || iCol >= pRowHead[iRow].rowCellsHead.Length)
            {
                return bMatch;
            }
            Region r = new Region();
            r.MakeEmpty();
            r.Union(g.Clip);
            // A Combined cell with a far corner set is tested against the whole span from its own
            // position to that corner; every other cell is tested against its single rectangle.
            if ((pRowHead[iRow].rowCellsHead[iCol].cellType & SCellProp.CellType.Combined) == SCellProp.CellType.Combined && pRowHead[iRow].rowCellsHead[iCol].iCol2 != -1)
            {
                r.Intersect(GetSelectionRectangle(new Point(pRowHead[iRow].rowCellsHead[iCol].iCol, pRowHead[iRow].index), new Point(pRowHead[iRow].rowCellsHead[iCol].iCol2, pRowHead[iRow].rowCellsHead[iCol].iRow2)));
            }
            else
            {
                r.Intersect(GetCellRect(new Point(pRowHead[iRow].rowCellsHead[iCol].iCol, pRowHead[iRow].index)));
            }
            if (!r.IsEmpty(g))
            {
                bMatch = true;
            }
            return bMatch;
        }

        /// <summary>
        /// Clears the whole current selection; a null block list makes the main overload use
        /// selectedBlocks.
        /// </summary>
        private void ClearSelection(Graphics g)
        {
            ClearSelection(g, null, 0);
        }
        /// <summary>
        /// Wraps one cell as a block whose start and end corner are the same point.
        /// </summary>
        private void ClearSelection(Graphics g, Point cell)
        {
            Point[,] blocks = new Point[1, 2];
            blocks[0, 0] = new Point(cell.X, cell.Y);
            blocks[0, 1] = new Point(cell.X, cell.Y);
            ClearSelection(g, blocks, 0);
        }
        /// <summary>
        /// Removes the selection highlight according to selMode; blocks is an n-by-2 array of
        /// start/end corners and arrL the number of blocks to process.
        /// </summary>
        private void ClearSelection(Graphics g, Point[,] blocks, int arrL)
        {
            switch (selMode)
            {
                case SelectionMode.Cells:
                    // With no blocks given, every selected block is cleared; Length / 2 turns the
                    // n-by-2 array into a block count.
                    if (blocks is null)
                    {
                        blocks = selectedBlocks;
                        arrL = selectedBlocks.Length / 2;
                    }
                    SelectCells(g, blocks, arrL, true);

                    // After clearing, the selection shrinks to a single-cell block at the first
                    // block's start corner, so selectedBlocks is never left empty.
                    Point[,] redefined = new Point[1, 2];
                    redefined[0, 0] = new Point(selectedBlocks[0, 0].X, selectedBlocks[0, 0].Y);
                    redefined[0, 1] = new Point(selectedBlocks[0, 0].X, selectedBlocks[0, 0].Y);
                    selectedBlocks = (Point[,])redefined.Clone();
                    return;
                case SelectionMode.Cell:
                    if (blocks is null)
                    {
                        blocks = selectedBlocks;
                    }
                    // Only the first block's start corner is used in single-cell mode.
                    ShowSelectedCell(g, blocks[0, 0] , true, true);
                    return;
                case SelectionMode.All:
                    selMode = SelectionMode.All;
                    // The whole grid area is repainted from screenImg; the texture is tiled from
                    // the control origin, so the saved image lines up pixel for pixel.
                    TextureBrush tb = new TextureBrush(screenImg);
                    g.FillRectangle(tb, defXOffset, defYOffset, Size.Width - defXOffset - defSBarSize, this.Size.Height - defYOffset - defSBarSize);
                    return;
                case SelectionMode.Column:
                    Region columnClearer = new Region();
                    columnClearer.MakeEmpty();
                    for (int i = 0; i < iSelCol.Length; i++)
                    {
                        // Zero entries are treated as empty slots and skipped.
                        if (iSelCol[i] != 0)
                        {
                            // Maps a grid column to its table entry; only entries 1 to n - 1 are
                            // on screen.
                            int iIndex = iSelCol[i] - iStCol + 1;
                            if (iIndex >= 1 && iIndex <= iCurColWidth.Length / 2 - 1)
                            {
                                // The rectangle's left edge is the column's far edge minus its
                                // width, and it runs from the top offset down to the scrollbar.
                                columnClearer.Union(new Rectangle(iCurColWidth[iIndex, 1] - iCurColWidth[iIndex, 0], defYOffset, iCurColWidth[iIndex, 0], Size.Height - defYOffset - defSBarSize));
                            }
                        }
                    }
                    TextureBrush columnClearTb = new TextureBrush(screenImg);
                    g.FillRegion(columnClearTb, columnClearer);
                    // The column selection is dropped after its pixels are restored.
                    this.iSelCol = null;
                    this.bSelSect = false;
                    return;
                case SelectionMode.Row:
                    Region rowClearer = new Region();
                    rowClearer.MakeEmpty();
                    for (int i = 0; i < iSelRow.Length; i++)
                    {
                        if (iSelRow[i] != 0)
                        {
                            int iIndex = iSelRow[i] - iStRow + 1;
                            if (iIndex >= 1 && iIndex <= iCurRowHeight.Length / 2 - 1) 
                            {
                                rowClearer.Union(new Rectangle(defXOffset, iCurRowHeight[iIndex, 1] - iCurRowHeight[iIndex, 0], Size.Width - defXOffset - defSBarSize, iCurRowHeight[iIndex, 0]));
                            }
                        }
                    }
                    TextureBrush rowClearTb = new TextureBrush(screenImg);
                    g.FillRegion(rowClearTb, rowClearer);
                    this.iSelRow = null;
                    this.bSelSect = false;
                    return;
            }
        }
        private void PerformScroll(ScrollDirection sDir, int iNum)
        {
            switch (sDir)
            {
                case ScrollDirection.Up:
                    // Scrolling up from the first row does nothing and skips the repaint.
                    if (iStRow != 1)
                    {
                        // Clamps the step so the first row never goes below 1; e.g. iStRow 3 with
                        // iNum 5 gives a step of 2 and iStRow 1.
                        iNum = Math.Min(iNum, iStRow - 1);
                        iStRow = iStRow - iNum;

                        Graphics g = CreateGraphics();
                        // A fresh Graphics from CreateGraphics has no clip set, so DrawFullScreen
                        // repaints the whole control in normal colours.
                        DrawFullScreen(g, g.Clip, false);
                        g.Dispose();
                    }
                    break;
                case ScrollDirection.Down:
                    // Scrolling down has no upper bound in this method; the step is added as
                    // given.
                    iStRow = iStRow + iNum;

                    Graphics g1 = CreateGraphics();
                    DrawFullScreen(g1, g1.Clip, false);
                    g1.Dispose();
                    break;
                case ScrollDirection.Left:
                    if (iStCol != 1)
                    {
                        iNum = Math.Min(iNum, iStCol - 1);
                        iStCol = iStCol - iNum;
                        Graphics g = CreateGraphics();
                        DrawFullScreen(g, g.Clip, false);
                        g.Dispose();
                    }
                    break;
                case ScrollDirection.Right:
                    // Scrolling right is likewise unbounded, while scrolling left is clamped at
                    // column 1 just as rows are.
                    iStCol = iStCol + iNum;
                    Graphics g2 = CreateGraphics();
                    DrawFullScreen(g2, g2.Clip, false);
                    g2.Dispose();
                    break;
            }
        }
        #endregion
    }
}
