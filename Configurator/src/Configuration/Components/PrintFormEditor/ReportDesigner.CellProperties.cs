/*
 * Shows and applies the cell properties dialog for the current selection, and inserts blank rows
 * or columns by shifting stored indexes. Cells live in pRowHead rows. Each row holds its cells in
 * rowCellsHead, and each cell records its column in iCol. The scans here step through a row by
 * index, expecting the next stored cell to sit in the next column. OnProperties fills the modeless
 * propDlg and hooks its FormClosed event. On OK, propDlg_FormClosed writes the values back to
 * every selected cell. Both changing paths call SafeBuffer before they modify anything, and then
 * redraw the whole control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Configurator.Configuration.Components.PrintFormEditor
{
    public partial class ReportDesigner : UserControl
    {
        /*************************************************************************************/
        /*				Вывод свойств диалога										 */
        /*************************************************************************************/
        private void OnProperties(object sender, EventArgs e)
        {
            // A dialog that is no longer Created (closed or never shown) is disposed and dropped,
            // so a fresh one is built below. A dialog that is still open is only brought to the
            // front by the else branch at the end.
            if (propDlg != null && propDlg.Created == false)
            {
                propDlg.Dispose();
                propDlg = null;
            }

            if (propDlg == null)
            {
                // In Cell mode the dialog shows the cell at the first corner of the first block.
                // In Cells mode it shows only the values that the whole selection shares.
                propDlg = new CellPropDlg(selMode, this);

                if (selMode == SelectionMode.Cell)
                {	SCellProp cellPr = SCellProp.GetCellProp(pRowHead, selectedBlocks[0, 0]);
                    // GetCellProp returns null where no cell is stored at that point, and the
                    // dialog then keeps its own starting values.
                    if (cellPr != null) 
                        propDlg.SetProperties(cellPr);
                }
                else if (selMode == SelectionMode.Cells)
                {	SCellProp cellPr = SCellProp.GetCellProp(pRowHead, selectedBlocks[0, 0]);
                    // With no stored cell at the first corner, the dialog starts from the default
                    // font and colours, and only the four outer edges are worked out from the
                    // cells that do exist.
                    if (cellPr == null)
                    {	
						cellPr = new SCellProp(defFont, defBkCol, defFrCol);
                        propDlg.SetProperties(cellPr);

						// Set borders, based on the selected blocks
						Point cellIn = Point.Empty;
						Point cellInUp = Point.Empty;
						// (-1, -1) is what GetCellInd returns for a point with no stored cell.
						// Below it also marks an edge run that has stopped matching.
						Point emptyP = new Point(-1, -1);
						// Row i of selectedBlocks holds the two corner points of block i, with X
						// as the column and Y as the row, so Length/2 is the number of blocks. The
						// corners may come in either order, which is why every bound goes through
						// Math.Min and Math.Max.
						for (int i = 0; i < selectedBlocks.Length/2; i++)
						{
							// Walks the block's columns to check the top edge (border index 0 on
							// the top row) and the bottom edge (index 1 on the bottom row). Each
							// block re-reads both edges from its first column, overwriting what
							// earlier blocks left.
							for (int ii = Math.Min(selectedBlocks[i, 0].X, selectedBlocks[i, 1].X); ii <= Math.Max(selectedBlocks[i, 0].X, selectedBlocks[i, 1].X); ii++)
							{
								if (ii == Math.Min(selectedBlocks[i, 0].X, selectedBlocks[i, 1].X))
								{
									// GetCellInd returns X as the index into pRowHead and Y as the
									// index into that row's rowCellsHead. Because a row's cells
									// are walked in column order, Y+1 is taken as the next cell to
									// the right.
									cellIn = SCellProp.GetCellInd(pRowHead, new Point(ii, Math.Min(selectedBlocks[i, 0].Y, selectedBlocks[i, 1].Y)));
									if (cellIn != emptyP)
									{	
										// Up borders
										propDlg.bFrames[0] = pRowHead[cellIn.X].rowCellsHead[cellIn.Y].bFrame[0];
										propDlg.fStyles[0] = pRowHead[cellIn.X].rowCellsHead[cellIn.Y].frameStyle[0];

										// The next column must match this next stored cell.
										cellIn.Y++;
									}

									cellInUp = SCellProp.GetCellInd(pRowHead, new Point(ii, Math.Max(selectedBlocks[i, 0].Y, selectedBlocks[i, 1].Y)));
									if (cellInUp != emptyP)
									{
										// Bottom borders
										propDlg.bFrames[1] = pRowHead[cellInUp.X].rowCellsHead[cellInUp.Y].bFrame[1];
										propDlg.fStyles[1] = pRowHead[cellInUp.X].rowCellsHead[cellInUp.Y].frameStyle[1];

										cellInUp.Y++;
									}
								}
								else
								{
									// Once neither edge still matches, both are reported as 0 and
									// the rest of the block's width is skipped.
									if (cellIn == emptyP && cellInUp == emptyP)
									{
										propDlg.bFrames[0] = 0;
										propDlg.bFrames[1] = 0;
										break;
									}

									// Up borders
									if (cellIn != emptyP)
									{
										try
										{
											// The run breaks when the next stored cell is not at
											// column ii (a gap) or its width or style differs. For
											// example, top widths 1, 1, 2 across columns 3..5 give
											// 0 at column 5.
											if (ii != pRowHead[cellIn.X].rowCellsHead[cellIn.Y].iCol ||
												(propDlg.bFrames[0] != pRowHead[cellIn.X].rowCellsHead[cellIn.Y].bFrame[0] ||
												propDlg.fStyles[0] != pRowHead[cellIn.X].rowCellsHead[cellIn.Y].frameStyle[0]))
											{
												// A 0 in bFrames means the edge is mixed or
												// incomplete. The run is marked as ended, so later
												// columns skip it.
												propDlg.bFrames[0] = 0;
												cellIn = new Point(-1, -1);
											}
											else
												cellIn.Y++;
										}
										catch
										{
											// Stepping past the end of rowCellsHead throws here,
											// and that is treated as a gap, with the same result
											// as a mismatch.
											propDlg.bFrames[0] = 0;
											cellIn = new Point(-1, -1);
										}

									}
									// Bottom borders
									if (cellInUp != emptyP)
									{
										try
										{
											// Same rule as the top edge, applied to border index 1
											// on the block's bottom row.
											if (ii != pRowHead[cellInUp.X].rowCellsHead[cellInUp.Y].iCol ||
												(propDlg.bFrames[1] != pRowHead[cellInUp.X].rowCellsHead[cellInUp.Y].bFrame[1] ||
												propDlg.fStyles[1] != pRowHead[cellInUp.X].rowCellsHead[cellInUp.Y].frameStyle[1]))
											{
												propDlg.bFrames[1] = 0;
												cellInUp = new Point(-1, -1);
											}
											else
												cellInUp.Y++;
										}
										catch
										{
											propDlg.bFrames[1] = 0;
											cellInUp = new Point(-1, -1);
										}
									}
								}
							}

							// Left and right borders
							bool notExistLeft = false;
							// These flags mark that the left or right edge has stopped matching or
							// has a missing cell, and needs no further checks.
							bool notExistRight = false;

							// Walks the block's rows. The left edge uses border index 2 of the
							// first column's cells, and the right edge uses index 3 of the last
							// column's cells. These lookups go by point through GetCellProp, not
							// by stepping stored indexes.
							for (int ii = Math.Min(selectedBlocks[i, 0].Y, selectedBlocks[i, 1].Y); ii <= Math.Max(selectedBlocks[i, 0].Y, selectedBlocks[i, 1].Y); ii++)
							{
								if (ii == Math.Min(selectedBlocks[i, 0].Y, selectedBlocks[i, 1].Y))
								{	
									// Left borders
									cellPr = SCellProp.GetCellProp(pRowHead, new Point(Math.Min(selectedBlocks[i, 0].X, selectedBlocks[i, 1].X), ii));
									if (cellPr != null)
									{
										propDlg.bFrames[2] = cellPr.bFrame[2];
										propDlg.fStyles[2] = cellPr.frameStyle[2];
									}
									else
										notExistLeft = true;
									// Right borders
									cellPr = SCellProp.GetCellProp(pRowHead, new Point(Math.Max(selectedBlocks[i, 0].X, selectedBlocks[i, 1].X), ii));
									if (cellPr != null)
									{
										propDlg.bFrames[3] = cellPr.bFrame[3];
										propDlg.fStyles[3] = cellPr.frameStyle[3];
									}
									else
										notExistRight = true;
								}
								else
								{
									// When both side edges are settled, both are reported as 0 and
									// the remaining rows are skipped.
									if (notExistLeft && notExistRight)
									{
										propDlg.bFrames[2] = 0;
										propDlg.bFrames[3] = 0;
										break;
									}

									// Left borders
									if (!notExistLeft)
									{	
										cellPr = SCellProp.GetCellProp(pRowHead, new Point(Math.Min(selectedBlocks[i, 0].X, selectedBlocks[i, 1].X), ii));
										// A missing cell, or a different width or style, clears
										// the edge to 0. For example, left widths 1, 1 on rows
										// 2..3 keep 1, but no cell at row 4 gives 0.
										if (cellPr == null || (cellPr.bFrame[2] != propDlg.bFrames[2] || cellPr.frameStyle[2] != propDlg.fStyles[2]))
										{
											propDlg.bFrames[2] = 0;
											notExistLeft = true;
										}
									}
									// Right borders
									if (!notExistRight)
									{	
										cellPr = SCellProp.GetCellProp(pRowHead, new Point(Math.Max(selectedBlocks[i, 0].X, selectedBlocks[i, 1].X), ii));
										if (cellPr == null || (cellPr.bFrame[3] != propDlg.bFrames[3] || cellPr.frameStyle[3] != propDlg.fStyles[3]))
										{
											propDlg.bFrames[3] = 0;
											notExistRight = true;
										}
									}
								}
							}
						}
					}
					else
					{	cellPr.cellData = null;
						// Установка свойств
						propDlg.SetProperties(cellPr);

						// All six border slots are set to 255, meaning "not read yet". Slots 0 to
						// 3 are the top, bottom, left and right outer edges. Slot 4 is read from
						// borders between columns and slot 5 from borders between rows. Any slot
						// still 255 at the end becomes 0.
						for (int ll = 0; ll < 6; ll++)
							propDlg.bFrames[ll] = 255;

						// Пометки, чтобы выводить данные какие были
						Point cellInd = Point.Empty;
						// notEx ends the whole scan once a gap is found. Each other flag marks a
						// property already known to differ, so it is not compared again.
						bool notEx = false;
						bool nBkCol = false;
						bool nTxCol = false;
						bool nFoCol = false;
						bool nFont = false;
						bool nFormat = false;
						bool nUp = false;
						bool nDown = false;
						bool nLeft = false;
						bool nRight = false;
						bool nOuter = false;
						bool nInner = false;
						SCellProp currCellPr = null;
						// The comparisons carry across blocks, so a value survives only if it
						// matches in every block.
						for (int i = 0; i < selectedBlocks.Length/2; i++)
						{	for (int ii = Math.Min(selectedBlocks[i, 0].Y, selectedBlocks[i, 1].Y); ii <= Math.Max(selectedBlocks[i, 0].Y, selectedBlocks[i, 1].Y); ii++)
							{	cellInd = SCellProp.GetCellInd(pRowHead, new Point(Math.Min(selectedBlocks[i, 0].X, selectedBlocks[i, 1].X), ii));

								// Each row starts at the stored cell of the block's first column
								// and steps through rowCellsHead, expecting one stored cell per
								// column k.
								for (int k = Math.Min(selectedBlocks[i, 0].X, selectedBlocks[i, 1].X); k <= Math.Max(selectedBlocks[i, 0].X, selectedBlocks[i, 1].X); k++)
								{	// Защита от выхода за пределы
									// If a row has no cell in the first column, cellInd is (-1,
									// -1) and the indexing throws. Running past the row's end
									// throws too, and the catch treats both cases as a gap.
									try
									{	currCellPr = pRowHead[cellInd.X].rowCellsHead[cellInd.Y];
										// A stored cell that is not at column k means a gap. The
										// dialog then falls back to default properties for the
										// whole selection and the scan ends.
										if (k != currCellPr.iCol || nFont && nFormat &&
											nUp && nDown && nLeft && nRight && nFoCol && nTxCol && nBkCol && nInner && nOuter)
										{	// Свойства устанавливаем по умолчанию
											cellPr = new SCellProp(defFont, defBkCol, defFrCol);

											// Установка свойств
											// После этого можно установить новые свойства для всех ячеек,
											// именуемые в диалоге propDlg
											propDlg.SetProperties(cellPr);

											notEx = true;
											break;
										}

										// Проверка, одинаковые ли цвета ячееек
										if (!nBkCol && currCellPr.bkCol != cellPr.bkCol)
										{	propDlg.backCol = Color.Transparent;
											// Differing background colours show as Transparent.
											// Differing text or frame colours below show as Black.
											// Each flag stops any further comparison of that
											// property.
											nBkCol = true;
										}

										if (!nFoCol && currCellPr.textCol != cellPr.textCol)
										{	propDlg.foreCol = Color.Black;
											nFoCol = true;
										}

										// The frame colour uses the flag nTxCol.
										if (!nTxCol && currCellPr.frmCol != cellPr.frmCol)
										{	propDlg.frameCol = Color.Black;
											nTxCol = true;
										}

										// Проверки, одинаковые ли настройки текста
										if (!nFont && currCellPr.cellFont != cellPr.cellFont)
											nTxCol = true;

										// A differing format only sets its flag here, and the
										// dialog keeps the first cell's format.
										if (!nFormat && currCellPr.cellFormat != cellPr.cellFormat)
											nFormat = true;

										// Для рамок анализируем внешние рамки
										if (!nLeft && k == Math.Min(selectedBlocks[i, 0].X, selectedBlocks[i, 1].X))
										{	// Если первый цикл, то устанавливаем
											// The first cell met on a left column sets slot 2.
											// Every later one, in this block and later blocks,
											// must match in width and style; otherwise slot 2
											// becomes 0 and is no longer checked.
											if (propDlg.bFrames[2] == 255)	// не был установлен
											{
												propDlg.bFrames[2] = currCellPr.bFrame[2];
												propDlg.fStyles[2] = currCellPr.frameStyle[2];
											}
											else
											{
												if (currCellPr.bFrame[2] != propDlg.bFrames[2] ||
													currCellPr.frameStyle[2] != propDlg.fStyles[2])
												{
													propDlg.bFrames[2] = 0;
													nLeft = true;
												}
											}
										}

										// Same rule for slot 3, using the right border of cells in
										// the last column.
										if (!nRight && k == Math.Max(selectedBlocks[i, 0].X, selectedBlocks[i, 1].X))
										{	// Если первый цикл, то устанавливаем
											if (propDlg.bFrames[3] == 255)	// не был установлен
											{
												propDlg.bFrames[3] = currCellPr.bFrame[3];
												propDlg.fStyles[3] = currCellPr.frameStyle[3];
											}
											else
											{
												if (currCellPr.bFrame[3] != propDlg.bFrames[3] ||
													currCellPr.frameStyle[3] != propDlg.fStyles[3])
												{
													propDlg.bFrames[3] = 0;
													nRight = true;
												}
											}
										}


										// Same rule for slot 0, using the top border of cells in
										// the first row.
										if (!nUp && ii == Math.Min(selectedBlocks[i, 0].Y, selectedBlocks[i, 1].Y))
										{	// Если первый цикл, то устанавливаем
											if (propDlg.bFrames[0] == 255)	// не был установлен
											{
												propDlg.bFrames[0] = currCellPr.bFrame[0];
												propDlg.fStyles[0] = currCellPr.frameStyle[0];
											}
											else
											{
												if (currCellPr.bFrame[0] != propDlg.bFrames[0] ||
													currCellPr.frameStyle[0] != propDlg.fStyles[0])
												{
													propDlg.bFrames[0] = 0;
													nUp = true;
												}
											}
										}

										// Same rule for slot 1, using the bottom border of cells
										// in the last row.
										if (!nDown && ii == Math.Max(selectedBlocks[i, 0].Y, selectedBlocks[i, 1].Y))
										{	// Если первый цикл, то устанавливаем
											if (propDlg.bFrames[1] == 255)	// не был установлен
											{
												propDlg.bFrames[1] = currCellPr.bFrame[1];
												propDlg.fStyles[1] = currCellPr.frameStyle[1];
											}
											else
											{	// если не равно, не установлено
												if (currCellPr.bFrame[1] != propDlg.bFrames[1] ||
													currCellPr.frameStyle[1] != propDlg.fStyles[1])
												{
													propDlg.bFrames[1] = 0;
													nDown = true;
												}
											}
										}

                                        // Для рамок анализируем внешние рамки
										if (nOuter == false)
										{	// Если первый цикл, то устанавливаем
											// Cells not in the last column supply slot 4 from
											// their right border (3), while a cell in the last
											// column is compared by its left border (2). Example:
											// in a block one column wide, the only cell is in the
											// last column. Slot 4 is still 255, the left border
											// differs from 255, so slot 4 ends at 0.
											if (propDlg.bFrames[4] == 255 &&
												k != Math.Max(selectedBlocks[i, 0].X, selectedBlocks[i, 1].X))	// не был установлен
											{
												propDlg.bFrames[4] = currCellPr.bFrame[3];
												propDlg.fStyles[4] = currCellPr.frameStyle[3];
											}
											else
											{	// если не равно, не установлено
												if (k != Math.Max(selectedBlocks[i, 0].X, selectedBlocks[i, 1].X) &&
													(currCellPr.bFrame[3] != propDlg.bFrames[4] ||
													currCellPr.frameStyle[3] != propDlg.fStyles[4]) ||
                                                    k == Math.Max(selectedBlocks[i, 0].X, selectedBlocks[i, 1].X) &&
													(currCellPr.bFrame[2] != propDlg.bFrames[4] ||
													currCellPr.frameStyle[2] != propDlg.fStyles[4]))
												{
													propDlg.bFrames[4] = 0;
													nOuter = true;
												}
											}
										}

										if (nInner == false)
										{	// Если первый цикл, то устанавливаем
											// Slot 5 follows the same scheme for rows: the bottom
											// border (1) of cells above the last row, and the top
											// border (0) of cells on the last row.
											if (propDlg.bFrames[5] == 255 &&
												ii != Math.Max(selectedBlocks[i, 0].Y, selectedBlocks[i, 1].Y))	// не был установлен
											{
												propDlg.bFrames[5] = currCellPr.bFrame[1];
												propDlg.fStyles[5] = currCellPr.frameStyle[1];
											}
											else
											{	// если не равно, не установлено
												if (ii != Math.Max(selectedBlocks[i, 0].Y, selectedBlocks[i, 1].Y) &&
													(currCellPr.bFrame[1] != propDlg.bFrames[5] ||
													currCellPr.frameStyle[1] != propDlg.fStyles[5]) || 
													ii == Math.Max(selectedBlocks[i, 0].Y, selectedBlocks[i, 1].Y) &&
													(currCellPr.bFrame[0] != propDlg.bFrames[5] ||
													currCellPr.frameStyle[0] != propDlg.fStyles[5]))
												{
													propDlg.bFrames[5] = 0;
													nInner = true;
												}
											}
										}

										// The next stored cell must be at column k+1.
										cellInd.Y++;
									}
									catch
									{	cellPr = new SCellProp(defFont, defBkCol, defFrCol);

										// Установка свойств
										// После этого можно установить новые свойства для всех ячеек,
										// именуемые в диалоге propDlg
										propDlg.SetProperties(cellPr);

										// Setting notEx here stops the scan through the checks
										// after the column loop.
										notEx = true;
									}
								}

								if (notEx)
									break;
							}

							if (notEx)
								break;
						}

						// Slots the scan never reached are still 255 and are turned into 0, the
						// mixed or none value.
						for (int ll = 0; ll < 6; ll++)
							if (propDlg.bFrames[ll] == 255) propDlg.bFrames[ll] = 0;
					}
				}

				// The dialog is modeless, and changes apply only when it closes. A dialog is
				// created only when propDlg is null, so each one gets this handler once.
				propDlg.FormClosed += new FormClosedEventHandler(propDlg_FormClosed);
				propDlg.Show();
			}
			else
			{
				// A dialog that is already open is brought to the front, keeping the values it
				// showed.
				propDlg.Activate();
			}
		}

        /// <summary>
        /// Applies the dialog to every selected cell, but only when it closed with OK.
        /// GetOrCreateCell gives empty positions a stored cell. In Cells mode there are two passes.
        /// The first gives every cell all four sides from slots 4 and 5. The second runs over all
        /// blocks again and writes the outer edges from slots 0 to 3, so the outer edges win over
        /// inner values written to the same sides, even across neighbouring blocks.
        /// </summary>
        private void propDlg_FormClosed(object sender, FormClosedEventArgs e)
        {
            bool notEx = false;
            if (propDlg != null && propDlg.DialogResult == DialogResult.OK)
            {
                    // SafeBuffer with no arguments runs before any cell is changed. Each changed
                    // cell is then passed to it with SafeType.Cell.
                    SafeBuffer();

                    int cntC;

                    Graphics g1;
                    for (int i = 0; i < selectedBlocks.Length / 2; i++)
                    {
                        for (int ii = Math.Min(selectedBlocks[i, 0].Y, selectedBlocks[i, 1].Y); ii <= Math.Max(selectedBlocks[i, 1].Y, selectedBlocks[i, 0].Y); ii++)
                        {
                            for (int k = Math.Min(selectedBlocks[i, 0].X, selectedBlocks[i, 1].X); k <= Math.Max(selectedBlocks[i, 1].X, selectedBlocks[i, 0].X); k++)
                            {
                                if (!notEx)
                                {
                                    // cntC holds the undoCells count before GetOrCreateCell. If
                                    // that call added to undoCells, the cell is not saved a second
                                    // time.
                                    if (undoCells != null) cntC = undoCells.Length; else cntC = 0;
                                    Point currInd = GetOrCreateCell(new Point(k, ii), false);
                                    // Защита, чтобы не для всех элементов дважды срабатывала
                                    if (undoCells == null || cntC == undoCells.Length)
                                        SafeBuffer(pRowHead[currInd.X].rowCellsHead[currInd.Y], SafeType.Cell);

                                    // The three colours are written to every cell in every mode.
                                    pRowHead[currInd.X].rowCellsHead[currInd.Y].bkCol = propDlg.backCol;
                                    pRowHead[currInd.X].rowCellsHead[currInd.Y].textCol = propDlg.foreCol;
                                    pRowHead[currInd.X].rowCellsHead[currInd.Y].frmCol = propDlg.frameCol;

                                    if (selMode == SelectionMode.Cell)
                                    {
                                        // Text and decode text are copied only in Cell mode, so in
                                        // Cells mode each cell keeps its own data.
                                        pRowHead[currInd.X].rowCellsHead[currInd.Y].cellData = new char[propDlg.cellText.Text.Length];
                                        propDlg.cellText.Text.CopyTo(0, pRowHead[currInd.X].rowCellsHead[currInd.Y].cellData, 0, propDlg.cellText.Text.Length);
                                        pRowHead[currInd.X].rowCellsHead[currInd.Y].cellDec = (string)propDlg.decodeText.Text.Clone();
                                    }

                                    // Each checked box ORs in its style. For example, Bold and
                                    // Italic checked give Bold | Italic.
                                    FontStyle currFontSt = FontStyle.Regular;
                                    if (propDlg.boldF.Checked) currFontSt |= FontStyle.Bold;
                                    if (propDlg.italF.Checked) currFontSt |= FontStyle.Italic;
                                    if (propDlg.underF.Checked) currFontSt |= FontStyle.Underline;
                                    if (propDlg.strikeF.Checked) currFontSt |= FontStyle.Strikeout;

                                    // float.Parse reads the size in the current culture and throws
                                    // FormatException on text that is not a number. Nothing here
                                    // catches that exception.
                                    pRowHead[currInd.X].rowCellsHead[currInd.Y].cellFont = new Font((string)propDlg.fontList.SelectedItem, float.Parse(propDlg.fontSizeText.Text), currFontSt);

                                    // The Combined bit is read before the type is replaced and
                                    // ORed back afterwards, so the merge state survives a type
                                    // change.
                                    bool isCombin = false;
                                    if ((pRowHead[currInd.X].rowCellsHead[currInd.Y].cellType & SCellProp.CellType.Combined) == SCellProp.CellType.Combined)
                                        isCombin = true;

                                    // A new StringFormat is created every time, so wrapping and
                                    // alignment come only from the dialog and nothing is kept from
                                    // the old format.
                                    pRowHead[currInd.X].rowCellsHead[currInd.Y].cellFormat = new StringFormat();

                                    // If the selected item matches none of the four strings,
                                    // cellType keeps its previous value.
                                    if (propDlg.cellTypeCombo.SelectedItem == "String")
                                        pRowHead[currInd.X].rowCellsHead[currInd.Y].cellType = SCellProp.CellType.String;
                                    else if (propDlg.cellTypeCombo.SelectedItem == "Expression")
                                        pRowHead[currInd.X].rowCellsHead[currInd.Y].cellType = SCellProp.CellType.Expression;
                                    else if (propDlg.cellTypeCombo.SelectedItem == "Refference")
                                        pRowHead[currInd.X].rowCellsHead[currInd.Y].cellType = SCellProp.CellType.Active;
                                    else if (propDlg.cellTypeCombo.SelectedItem == "Pattern")
                                        pRowHead[currInd.X].rowCellsHead[currInd.Y].cellType = SCellProp.CellType.Pattern;
                                    if (isCombin)
                                        pRowHead[currInd.X].rowCellsHead[currInd.Y].cellType |= SCellProp.CellType.Combined;

                                    // "No wrap" sets NoWrap with NoClip, letting text run past the
                                    // cell. "Cut" sets NoWrap only, so the text is clipped. Any
                                    // other item keeps the StringFormat default, which wraps.
                                    if (propDlg.textWrapCombo.SelectedItem == "No wrap")
                                        pRowHead[currInd.X].rowCellsHead[currInd.Y].cellFormat.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
                                    else if (propDlg.textWrapCombo.SelectedItem == "Cut")
                                        pRowHead[currInd.X].rowCellsHead[currInd.Y].cellFormat.FormatFlags = StringFormatFlags.NoWrap;

                                    // Alignment is horizontal and LineAlignment is vertical, with
                                    // Near meaning left or top and Far meaning right or bottom. A
                                    // value not listed leaves the new format's defaults.
                                    switch (propDlg.cellAlign)
                                    {
                                        case CellPropDlg.AlignEnum.TopLeft:
                                            pRowHead[currInd.X].rowCellsHead[currInd.Y].cellFormat.Alignment = StringAlignment.Near;
                                            pRowHead[currInd.X].rowCellsHead[currInd.Y].cellFormat.LineAlignment = StringAlignment.Near;
                                            break;
                                        case CellPropDlg.AlignEnum.TopCenter:
                                            pRowHead[currInd.X].rowCellsHead[currInd.Y].cellFormat.Alignment = StringAlignment.Center;
                                            pRowHead[currInd.X].rowCellsHead[currInd.Y].cellFormat.LineAlignment = StringAlignment.Near;
                                            break;
                                        case CellPropDlg.AlignEnum.TopRight:
                                            pRowHead[currInd.X].rowCellsHead[currInd.Y].cellFormat.Alignment = StringAlignment.Far;
                                            pRowHead[currInd.X].rowCellsHead[currInd.Y].cellFormat.LineAlignment = StringAlignment.Near;
                                            break;
                                        case CellPropDlg.AlignEnum.MiddleLeft:
                                            pRowHead[currInd.X].rowCellsHead[currInd.Y].cellFormat.Alignment = StringAlignment.Near;
                                            pRowHead[currInd.X].rowCellsHead[currInd.Y].cellFormat.LineAlignment = StringAlignment.Center;
                                            break;
                                        case CellPropDlg.AlignEnum.MiddleCenter:
                                            pRowHead[currInd.X].rowCellsHead[currInd.Y].cellFormat.Alignment = StringAlignment.Center;
                                            pRowHead[currInd.X].rowCellsHead[currInd.Y].cellFormat.LineAlignment = StringAlignment.Center;
                                            break;
                                        case CellPropDlg.AlignEnum.MiddleRight:
                                            pRowHead[currInd.X].rowCellsHead[currInd.Y].cellFormat.Alignment = StringAlignment.Far;
                                            pRowHead[currInd.X].rowCellsHead[currInd.Y].cellFormat.LineAlignment = StringAlignment.Center;
                                            break;
                                        case CellPropDlg.AlignEnum.BottomLeft:
                                            pRowHead[currInd.X].rowCellsHead[currInd.Y].cellFormat.Alignment = StringAlignment.Near;
                                            pRowHead[currInd.X].rowCellsHead[currInd.Y].cellFormat.LineAlignment = StringAlignment.Far;
                                            break;
                                        case CellPropDlg.AlignEnum.BottomCenter:
                                            pRowHead[currInd.X].rowCellsHead[currInd.Y].cellFormat.Alignment = StringAlignment.Center;
                                            pRowHead[currInd.X].rowCellsHead[currInd.Y].cellFormat.LineAlignment = StringAlignment.Far;
                                            break;
                                        case CellPropDlg.AlignEnum.BottomRight:
                                            pRowHead[currInd.X].rowCellsHead[currInd.Y].cellFormat.Alignment = StringAlignment.Far;
                                            pRowHead[currInd.X].rowCellsHead[currInd.Y].cellFormat.LineAlignment = StringAlignment.Far;
                                            break;
                                    }

                                    // Проверка рамок
                                    if (selMode == SelectionMode.Cell)
                                    {
                                        // In Cell mode a slot of 0 leaves that border unchanged. A
                                        // nonzero slot sets its width and style, and also the
                                        // frame colour.
                                        if (propDlg.bFrames[0] != 0)
                                        {
                                            pRowHead[currInd.X].rowCellsHead[currInd.Y].bFrame[0] = propDlg.bFrames[0];
                                            pRowHead[currInd.X].rowCellsHead[currInd.Y].frameStyle[0] = propDlg.fStyles[0];
                                            pRowHead[currInd.X].rowCellsHead[currInd.Y].frmCol = propDlg.frameCol;
                                        }

                                        if (propDlg.bFrames[1] != 0)
                                        {
                                            pRowHead[currInd.X].rowCellsHead[currInd.Y].bFrame[1] = propDlg.bFrames[1];
                                            pRowHead[currInd.X].rowCellsHead[currInd.Y].frameStyle[1] = propDlg.fStyles[1];
                                            pRowHead[currInd.X].rowCellsHead[currInd.Y].frmCol = propDlg.frameCol;
                                        }

                                        if (propDlg.bFrames[2] != 0)
                                        {
                                            pRowHead[currInd.X].rowCellsHead[currInd.Y].bFrame[2] = propDlg.bFrames[2];
                                            pRowHead[currInd.X].rowCellsHead[currInd.Y].frameStyle[2] = propDlg.fStyles[2];
                                            pRowHead[currInd.X].rowCellsHead[currInd.Y].frmCol = propDlg.frameCol;
                                        }

                                        if (propDlg.bFrames[3] != 0)
                                        {
                                            pRowHead[currInd.X].rowCellsHead[currInd.Y].bFrame[3] = propDlg.bFrames[3];
                                            pRowHead[currInd.X].rowCellsHead[currInd.Y].frameStyle[3] = propDlg.fStyles[3];
                                            pRowHead[currInd.X].rowCellsHead[currInd.Y].frmCol = propDlg.frameCol;
                                        }
                                        // continue skips the end check below, so notEx stays false
                                        // and the second pass never runs in Cell mode.
                                        continue;
                                    }
                                    else
                                        for (int cc = 0; cc < 4; cc++)
                                        {
                                            // In Cells mode, top and bottom get slot 5 and left
                                            // and right get slot 4, even when the slot is 0.
                                            switch (cc)
                                            {
                                                case 0:
                                                case 1:
                                                    pRowHead[currInd.X].rowCellsHead[currInd.Y].bFrame[cc] = propDlg.bFrames[5];
                                                    pRowHead[currInd.X].rowCellsHead[currInd.Y].frameStyle[cc] = propDlg.fStyles[5];
                                                    pRowHead[currInd.X].rowCellsHead[currInd.Y].frmCol = propDlg.frameCol;
                                                    break;
                                                case 2:
                                                case 3:
                                                    pRowHead[currInd.X].rowCellsHead[currInd.Y].bFrame[cc] = propDlg.bFrames[4];
                                                    pRowHead[currInd.X].rowCellsHead[currInd.Y].frameStyle[cc] = propDlg.fStyles[4];
                                                    pRowHead[currInd.X].rowCellsHead[currInd.Y].frmCol = propDlg.frameCol;
                                                    break;
                                            }

                                        }

                                    // After the last cell of the last block, i is set to -1 and
                                    // the loops are left. The outer loop's i++ brings i back to 0,
                                    // so the second pass starts again at the first block.
                                    if (i == selectedBlocks.Length / 2 - 1 &&
                                        ii == Math.Max(selectedBlocks[i, 1].Y, selectedBlocks[i, 0].Y) &&
                                        k == Math.Max(selectedBlocks[i, 1].X, selectedBlocks[i, 0].X))
                                    {
                                        notEx = true; i = -1; break;
                                    }
                                    continue;
                                }

                                // In the second pass only edge cells change. Example: for a block
                                // over columns 1..2 and rows 3..4, cell (1,3) gets slot 2 on the
                                // left and slot 0 on top, and cell (2,4) gets slot 3 on the right
                                // and slot 1 on the bottom.
                                if (k == Math.Min(selectedBlocks[i, 0].X, selectedBlocks[i, 1].X))
                                {
                                    Point currInd2 = GetOrCreateCell(new Point(k, ii), false);

                                    pRowHead[currInd2.X].rowCellsHead[currInd2.Y].bFrame[2] = propDlg.bFrames[2];
                                    pRowHead[currInd2.X].rowCellsHead[currInd2.Y].frameStyle[2] = propDlg.fStyles[2];
                                    pRowHead[currInd2.X].rowCellsHead[currInd2.Y].frmCol = propDlg.frameCol;
                                }

                                if (k == Math.Max(selectedBlocks[i, 1].X, selectedBlocks[i, 0].X))
                                {
                                    Point currInd2 = GetOrCreateCell(new Point(k, ii), false);

                                    pRowHead[currInd2.X].rowCellsHead[currInd2.Y].bFrame[3] = propDlg.bFrames[3];
                                    pRowHead[currInd2.X].rowCellsHead[currInd2.Y].frameStyle[3] = propDlg.fStyles[3];
                                    pRowHead[currInd2.X].rowCellsHead[currInd2.Y].frmCol = propDlg.frameCol;
                                }

                                if (ii == Math.Min(selectedBlocks[i, 0].Y, selectedBlocks[i, 1].Y))
                                {
                                    Point currInd2 = GetOrCreateCell(new Point(k, ii), false);

                                    pRowHead[currInd2.X].rowCellsHead[currInd2.Y].bFrame[0] = propDlg.bFrames[0];
                                    pRowHead[currInd2.X].rowCellsHead[currInd2.Y].frameStyle[0] = propDlg.fStyles[0];
                                    pRowHead[currInd2.X].rowCellsHead[currInd2.Y].frmCol = propDlg.frameCol;
                                }

                                if (ii == Math.Max(selectedBlocks[i, 1].Y, selectedBlocks[i, 0].Y))
                                {
                                    Point currInd2 = GetOrCreateCell(new Point(k, ii), false);

                                    pRowHead[currInd2.X].rowCellsHead[currInd2.Y].bFrame[1] = propDlg.bFrames[1];
                                    pRowHead[currInd2.X].rowCellsHead[currInd2.Y].frameStyle[1] = propDlg.fStyles[1];
                                    pRowHead[currInd2.X].rowCellsHead[currInd2.Y].frmCol = propDlg.frameCol;
                                }
                            }

                            // Leaves the row loop after the restart mark, so the outer loop can
                            // begin the second pass.
                            if (i == -1)
                                break;
                        }
                    }

                    // Repaints the whole control so that every changed cell is drawn.
                    g1 = CreateGraphics();
                    DrawFullScreen(g1, g1.Clip, false);
                    g1.Dispose();
            }
        }

		/*************************************************************************************/
		/*				Вставка строк или столбцов										 */
		/*************************************************************************************/
		private void OnInsert(object sender, EventArgs e)
        {	
			// Inserts as many empty rows or columns as are selected, by shifting stored indexes.
			// Nothing happens unless the selection is a run of neighbouring numbers: 4,5,6 or
			// 6,5,4 pass, but 4,6 returns silently.
			if (selMode == SelectionMode.Row)
			{	// Должны быть последовательно выделенные номера ячеек
				// ll is the number of rows to insert, one for each selected row.
				int ll = iSelRow.Length;
				for (int i = 1; i < iSelRow.Length; i++)
					if (Math.Abs(iSelRow[i]-iSelRow[i - 1]) != 1)
						return;
				SafeBuffer();
				// Теперь сдвигаем все индексы
				// По строкам
				if (pRowHead != null)
					for (int i = 0; i < pRowHead.Length; i++)
					{	
						// The pivot is the last entry of iSelRow. With 4,5 selected, rows with
						// index 5 or more move up by 2, leaving 5 and 6 empty. Each moved row is
						// passed to SafeBuffer before it changes.
						if (pRowHead[i].index >= iSelRow[iSelRow.Length - 1])
						{
							SafeBuffer(pRowHead[i], SafeType.RowProp);
							pRowHead[i].index += ll;
						}
					}

				// A section containing the pivot grows at its end by ll. A section starting after
				// the pivot moves by ll, and one ending before it is unchanged. With pivot 5 and
				// ll 2, section 3..8 becomes 3..10 and 10..12 becomes 12..14.
				if (RowSect != null)
					for (int i = 0; i < RowSect.Length; i++)
					{	if (iSelRow[iSelRow.Length - 1] >= RowSect[i].iStPos &&
							iSelRow[iSelRow.Length - 1] <= RowSect[i].iEdPos)
						{	RowSect[i].iEdPos += ll;
						}
						else
							if (iSelRow[iSelRow.Length - 1] < RowSect[i].iStPos)
							{	RowSect[i].iStPos += ll;
								RowSect[i].iEdPos += ll;
							}
					}
			}
			else 
				if (selMode == SelectionMode.Column)
			{	// Должны быть последовательно выделенные номера ячеек
				// ll is the number of columns to insert, and the same neighbouring-run check
				// applies.
				int ll = iSelCol.Length;
				for (int i = 1; i < iSelCol.Length; i++)
					if (Math.Abs(iSelCol[i]-iSelCol[i - 1]) != 1)
						return;
				SafeBuffer();
				// Теперь сдвигаем все индексы
				// По колонкам
				if (pColHead != null)
					for (int i = 0; i < pColHead.Length; i++)
					{	
						// Column heads at or after the pivot column move by ll, each saved first.
						if (pColHead[i].index >= iSelCol[iSelCol.Length - 1])
						{
							SafeBuffer(pColHead[i], SafeType.ColProp);
							pColHead[i].index += ll;
						}
					}

				// определен во всех строках
				if (pRowHead != null)
					for (int i = 0; i < pRowHead.Length; i++)
					{	if (pRowHead[i].rowCellsHead != null)
							for (int j = 0; j < pRowHead[i].rowCellsHead.Length; j++)
							{
								// Cells keep their column in iCol, so every row's cells at or
								// after the pivot shift too, keeping cells aligned with their
								// column heads.
								if (pRowHead[i].rowCellsHead[j].iCol >= iSelCol[iSelCol.Length - 1])
								{
									SafeBuffer(pRowHead[i].rowCellsHead[j], SafeType.Cell);
									pRowHead[i].rowCellsHead[j].iCol += ll;
								}
							}
					}

				// Column sections follow the same rule as row sections.
				if (ColSect != null)
					for (int i = 0; i < ColSect.Length; i++)
					{	if (iSelCol[iSelCol.Length - 1] >= ColSect[i].iStPos &&
							iSelCol[iSelCol.Length - 1] <= ColSect[i].iEdPos)
						{	ColSect[i].iEdPos += ll;
						}
						else
							if (iSelCol[iSelCol.Length - 1] < ColSect[i].iStPos)
							{	ColSect[i].iStPos += ll;
								ColSect[i].iEdPos += ll;
							}
					}
			}
			else
			{	MessageBox.Show("No rows or columns were selected for inserting.", "Error", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			// The repaint also runs after the warning, but not after a rejected selection, which
			// returned earlier.
			Graphics g1 = CreateGraphics();
			DrawFullScreen(g1, g1.Clip, false);
			g1.Dispose();
		}
    }
}
