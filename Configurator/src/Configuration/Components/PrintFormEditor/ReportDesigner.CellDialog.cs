/*
 * Runs the cell-properties dialog of the report designer and keeps a list of merged-cell
 * rectangles. The dialog paints nine alignment buttons, keeps the font name and size text boxes in
 * step with their lists, and redraws a sample of the chosen font and colours in testText.
 * SetProperties copies a cell's stored settings into the controls and into the fields backCol,
 * foreCol, frameCol, bFrames and fStyles. testText_Paint reads fontList.SelectedItem and
 * fontSizeText.Text on every repaint, so both need a usable value before the sample paints.
 * CombinedCells keeps rectangles in an array that grows and shrinks by one entry at a time.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.Drawing.Printing;
using System.Drawing.Drawing2D;

namespace Configurator.Configuration.Components.PrintFormEditor
{
	public partial class ReportDesigner : System.Windows.Forms.UserControl
	{
		#region Private Class CellPropDlg
		private partial class CellPropDlg : System.Windows.Forms.Form
		{
			/// <summary>
			/// The nine cell-text positions, listed row by row: vertical place (Top, Middle,
			/// Bottom) first, then horizontal place (Left, Center, Right).
			/// </summary>
			public enum AlignEnum
			{
				TopLeft, TopCenter, TopRight,
				MiddleLeft, MiddleCenter, MiddleRight,
				BottomLeft, BottomCenter, BottomRight
			};

			/// <summary>
			/// Used to set the alignment buttons
			/// at the Cell properties
			/// </summary>
			private void AlignBut_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
			{
				// One Paint handler serves all nine alignment buttons. Each block compares sender
				// to one button, so only the matching block runs. A button whose Text is a single
				// space is drawn as selected, with a green face and a radial gradient. Any other
				// button gets a white inner rectangle. Each block then draws three black lines
				// whose lengths and positions sketch that alignment.
				if (sender == TLbut)
				{
					GraphicsPath path = new GraphicsPath();
					path.StartFigure();
					// The ellipse reaches 30 px past every edge. For a 20 by 20 button it spans
					// -30 to 50 on each axis, so the whole face lies inside it. The colour then
					// shades from the pale centre toward the green rim without reaching it.
					path.AddEllipse(-30, -30, TLbut.Width + 60, TLbut.Height + 60);
					PathGradientBrush pthGb = new PathGradientBrush(path);
					if (TLbut.Text == " ")
					{
						pthGb.CenterColor = Color.FromArgb(210, 255, 210);
						pthGb.SurroundColors = new Color[] {
							                                   Color.FromArgb(0, 200, 0)
						                                   };

						e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(0, 200, 0)), 1, 1,
						                         TLbut.Width - 2,
						                         TLbut.Height - 2);

						// Width / 2 is integer division before the PointF is built, so a width of
						// 21 puts the centre at 10.
						pthGb.CenterPoint = new PointF(TLbut.Width / 2, TLbut.Height / 2);

						e.Graphics.FillRectangle(pthGb, 0, 0, TLbut.Width, TLbut.Height);
						path.Dispose();
						pthGb.Dispose();
					}
					else
					{
						e.Graphics.FillRectangle(Brushes.White, 1, 1,
						                         TLbut.Width - 2,
						                         TLbut.Height - 2);
					}
					// Top-left glyph: every line starts at x = 3, the lines are 12, 9 and 6 px
					// long, and they sit at y = 4, 7 and 10.
					e.Graphics.DrawLine(new Pen(Color.Black, 1.0F), 3, 4, 15, 4);
					e.Graphics.DrawLine(new Pen(Color.Black, 1.0F), 3, 7, 12, 7);
					e.Graphics.DrawLine(new Pen(Color.Black, 1.0F), 3, 10, 9, 10);
				}

				if (sender == TCbut)
				{
					GraphicsPath path = new GraphicsPath();
					path.StartFigure();
					path.AddEllipse(-30, -30, TCbut.Width + 60, TCbut.Height + 60);
					PathGradientBrush pthGb = new PathGradientBrush(path);
					if (TCbut.Text == " ")
					{
						pthGb.CenterColor = Color.FromArgb(210, 255, 210);
						pthGb.SurroundColors = new Color[] {
							                                   Color.FromArgb(0, 200, 0)
						                                   };

						e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(0, 200, 0)), 1, 1,
						                         TCbut.Width - 2,
						                         TCbut.Height - 2);

						pthGb.CenterPoint = new PointF(TCbut.Width / 2, TCbut.Height / 2);

						e.Graphics.FillRectangle(pthGb, 0, 0, TCbut.Width, TCbut.Height);
						pthGb.Dispose();
						path.Dispose();
					}
					else
					{
						e.Graphics.FillRectangle(Brushes.White, 1, 1,
						                         TCbut.Width - 2,
						                         TCbut.Height - 2);
					}

					// Top-centre glyph: the lines are centred on Width / 2 with half-widths 2, 5
					// and 8. A 24 px wide button gets spans 10–14, 7–17 and 4–20.
					e.Graphics.DrawLine(new Pen(Color.Black, 1.0F), TCbut.Width / 2 - 2, 4, TCbut.Width / 2 + 2, 4);
					e.Graphics.DrawLine(new Pen(Color.Black, 1.0F), TCbut.Width / 2 - 5, 7, TCbut.Width / 2 + 5, 7);
					e.Graphics.DrawLine(new Pen(Color.Black, 1.0F), TCbut.Width / 2 - 8, 10, TCbut.Width / 2 + 8, 10);
				}

				if (sender == TRbut)
				{
					GraphicsPath path = new GraphicsPath();
					path.StartFigure();
					path.AddEllipse(-30, -30, TRbut.Width + 60, TRbut.Height + 60);
					PathGradientBrush pthGb = new PathGradientBrush(path);
					if (TRbut.Text == " ")
					{
						pthGb.CenterColor = Color.FromArgb(210, 255, 210);
						pthGb.SurroundColors = new Color[] {
							                                   Color.FromArgb(0, 200, 0)
						                                   };

						e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(0, 200, 0)), 1, 1,
						                         TRbut.Width - 2,
						                         TRbut.Height - 2);

						pthGb.CenterPoint = new PointF(TRbut.Width / 2, TRbut.Height / 2);

						e.Graphics.FillRectangle(pthGb, 0, 0, TRbut.Width, TRbut.Height);
						path.Dispose();
						pthGb.Dispose();
					}
					else
					{
						e.Graphics.FillRectangle(Brushes.White, 1, 1,
						                         TRbut.Width - 2,
						                         TRbut.Height - 2);
					}
					// Top-right glyph: the lines mirror the top-left one and all end at Width - 4.
					e.Graphics.DrawLine(new Pen(Color.Black, 1.0F), TRbut.Width - 16, 4, TRbut.Width - 4, 4);
					e.Graphics.DrawLine(new Pen(Color.Black, 1.0F), TRbut.Width - 13, 7, TRbut.Width - 4, 7);
					e.Graphics.DrawLine(new Pen(Color.Black, 1.0F), TRbut.Width - 10, 10, TRbut.Width - 4, 10);
				}

				if (sender == MLbut)
				{
					GraphicsPath path = new GraphicsPath();
					path.StartFigure();
					path.AddEllipse(-30, -30, MLbut.Width + 60, MLbut.Height + 60);
					PathGradientBrush pthGb = new PathGradientBrush(path);
					if (MLbut.Text == " ")
					{
						pthGb.CenterColor = Color.FromArgb(210, 255, 210);
						pthGb.SurroundColors = new Color[] {
							                                   Color.FromArgb(0, 200, 0)
						                                   };

						e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(0, 200, 0)), 1, 1,
						                         MLbut.Width - 2,
						                         MLbut.Height - 2);

						pthGb.CenterPoint = new PointF(MLbut.Width / 2, MLbut.Height / 2);

						e.Graphics.FillRectangle(pthGb, 0, 0, MLbut.Width, MLbut.Height);
						pthGb.Dispose();
						path.Dispose();
					}
					else
					{
						e.Graphics.FillRectangle(Brushes.White, 1, 1,
						                         MLbut.Width - 2,
						                         MLbut.Height - 2);
					}
					// Middle-left glyph: the rows sit at Height / 2 - 4, - 1 and + 2. The middle
					// row reaches x = 15 and the outer rows stop at x = 10.
					e.Graphics.DrawLine(new Pen(Color.Black, 1.0F), 3, MLbut.Height / 2 - 4, 10, MLbut.Height / 2 - 4);
					e.Graphics.DrawLine(new Pen(Color.Black, 1.0F), 3, MLbut.Height / 2 - 1, 15, MLbut.Height / 2 - 1);
					e.Graphics.DrawLine(new Pen(Color.Black, 1.0F), 3, MLbut.Height / 2 + 2, 10, MLbut.Height / 2 + 2);
				}

				if (sender == MCbut)
				{
					GraphicsPath path = new GraphicsPath();
					path.StartFigure();
					path.AddEllipse(-30, -30, MCbut.Width + 60, MCbut.Height + 60);
					PathGradientBrush pthGb = new PathGradientBrush(path);
					if (MCbut.Text == " ")
					{
						pthGb.CenterColor = Color.FromArgb(210, 255, 210);
						pthGb.SurroundColors = new Color[] {
							                                   Color.FromArgb(0, 200, 0)
						                                   };

						e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(0, 200, 0)), 1, 1,
						                         MCbut.Width - 2,
						                         MCbut.Height - 2);

						pthGb.CenterPoint = new PointF(MCbut.Width / 2, MCbut.Height / 2);

						e.Graphics.FillRectangle(pthGb, 0, 0, MCbut.Width, MCbut.Height);
						path.Dispose();
						pthGb.Dispose();
					}
					else
					{
						e.Graphics.FillRectangle(Brushes.White, 1, 1,
						                         MCbut.Width - 2,
						                         MCbut.Height - 2);
					}
					// Middle-centre glyph: three rows of equal length, Width / 2 ± 6, placed at
					// the same heights as the other middle glyphs.
					e.Graphics.DrawLine(new Pen(Color.Black, 1.0F),
					                    MCbut.Width / 2 - 6, MCbut.Height / 2 - 4, MCbut.Width / 2 + 6, MCbut.Height / 2 - 4);
					e.Graphics.DrawLine(new Pen(Color.Black, 1.0F),
					                    MCbut.Width / 2 - 6, MCbut.Height / 2 - 1, MCbut.Width / 2 + 6, MCbut.Height / 2 - 1);
					e.Graphics.DrawLine(new Pen(Color.Black, 1.0F),
					                    MCbut.Width / 2 - 6, MCbut.Height / 2 + 2, MCbut.Width / 2 + 6, MCbut.Height / 2 + 2);
				}

				if (sender == MRbut)
				{
					GraphicsPath path = new GraphicsPath();
					path.StartFigure();
					path.AddEllipse(-30, -30, MRbut.Width + 60, MRbut.Height + 60);
					PathGradientBrush pthGb = new PathGradientBrush(path);
					if (MRbut.Text == " ")
					{
						pthGb.CenterColor = Color.FromArgb(210, 255, 210);
						pthGb.SurroundColors = new Color[] {
							                                   Color.FromArgb(0, 200, 0)
						                                   };

						e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(0, 200, 0)), 1, 1,
						                         MRbut.Width - 2,
						                         MRbut.Height - 2);

						pthGb.CenterPoint = new PointF(MRbut.Width / 2, MRbut.Height / 2);

						e.Graphics.FillRectangle(pthGb, 0, 0, MRbut.Width, MRbut.Height);
						path.Dispose();
						pthGb.Dispose();
					}
					else
					{
						e.Graphics.FillRectangle(Brushes.White, 1, 1,
						                         MRbut.Width - 2,
						                         MRbut.Height - 2);
					}
					// Middle-right glyph: mirrors the middle-left one, with every row ending at
					// Width - 4.
					e.Graphics.DrawLine(new Pen(Color.Black, 1.0F),
					                    MRbut.Width - 11, MRbut.Height / 2 - 4, MRbut.Width - 4, MRbut.Height / 2 - 4);
					e.Graphics.DrawLine(new Pen(Color.Black, 1.0F),
					                    MRbut.Width - 16, MRbut.Height / 2 - 1, MRbut.Width - 4, MRbut.Height / 2 - 1);
					e.Graphics.DrawLine(new Pen(Color.Black, 1.0F),
					                    MRbut.Width - 11, MRbut.Height / 2 + 2, MRbut.Width - 4, MRbut.Height / 2 + 2);
				}

				if (sender == BLbut)
				{
					GraphicsPath path = new GraphicsPath();
					path.StartFigure();
					path.AddEllipse(-30, -30, BLbut.Width + 60, BLbut.Height + 60);
					PathGradientBrush pthGb = new PathGradientBrush(path);
					if (BLbut.Text == " ")
					{
						pthGb.CenterColor = Color.FromArgb(210, 255, 210);
						pthGb.SurroundColors = new Color[] {
							                                   Color.FromArgb(0, 200, 0)
						                                   };

						e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(0, 200, 0)), 1, 1,
						                         BLbut.Width - 2,
						                         BLbut.Height - 2);

						pthGb.CenterPoint = new PointF(BLbut.Width / 2, BLbut.Height / 2);

						e.Graphics.FillRectangle(pthGb, 0, 0, BLbut.Width, BLbut.Height);
						path.Dispose();
						pthGb.Dispose();
					}
					else
					{
						e.Graphics.FillRectangle(Brushes.White, 1, 1,
						                         BLbut.Width - 2,
						                         BLbut.Height - 2);
					}
					// Bottom-left glyph: rows are measured up from the bottom edge (Height - 4, -
					// 7, - 10), so the longest row is lowest.
					e.Graphics.DrawLine(new Pen(Color.Black, 1.0F),
					                    3, BLbut.Height - 4, 15, BLbut.Height - 4);
					e.Graphics.DrawLine(new Pen(Color.Black, 1.0F),
					                    3, BLbut.Height - 7, 12, BLbut.Height - 7);
					e.Graphics.DrawLine(new Pen(Color.Black, 1.0F),
					                    3, BLbut.Height - 10, 9, BLbut.Height - 10);
				}

				if (sender == BCbut)
				{
					GraphicsPath path = new GraphicsPath();
					path.StartFigure();
					path.AddEllipse(-30, -30, BCbut.Width + 60, BCbut.Height + 60);
					PathGradientBrush pthGb = new PathGradientBrush(path);
					if (BCbut.Text == " ")
					{
						pthGb.CenterColor = Color.FromArgb(210, 255, 210);
						pthGb.SurroundColors = new Color[] {
							                                   Color.FromArgb(0, 200, 0)
						                                   };

						e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(0, 200, 0)), 1, 1,
						                         BCbut.Width - 2,
						                         BCbut.Height - 2);

						pthGb.CenterPoint = new PointF(BCbut.Width / 2, BCbut.Height / 2);

						e.Graphics.FillRectangle(pthGb, 0, 0, BCbut.Width, BCbut.Height);
						path.Dispose();
						pthGb.Dispose();
					}
					else
					{
						e.Graphics.FillRectangle(Brushes.White, 1, 1,
						                         BCbut.Width - 2,
						                         BCbut.Height - 2);
					}
					e.Graphics.DrawLine(new Pen(Color.Black, 1.0F),
					                    MCbut.Width / 2 - 2, MCbut.Height - 4, MCbut.Width / 2 + 2, MCbut.Height - 4);
					e.Graphics.DrawLine(new Pen(Color.Black, 1.0F),
					                    MCbut.Width / 2 - 5, MCbut.Height - 7, MCbut.Width / 2 + 5, MCbut.Height - 7);
					e.Graphics.DrawLine(new Pen(Color.Black, 1.0F),
					                    MCbut.Width / 2 - 8, MCbut.Height - 10, MCbut.Width / 2 + 8, MCbut.Height - 10);
				}

				if (sender == BRbut)
				{
					GraphicsPath path = new GraphicsPath();
					path.StartFigure();
					path.AddEllipse(-30, -30, BRbut.Width + 60, BRbut.Height + 60);
					PathGradientBrush pthGb = new PathGradientBrush(path);
					if (BRbut.Text == " ")
					{
						pthGb.CenterColor = Color.FromArgb(210, 255, 210);
						pthGb.SurroundColors = new Color[] {
							                                   Color.FromArgb(0, 200, 0)
						                                   };

						e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(0, 200, 0)), 1, 1,
						                         BRbut.Width - 2,
						                         BRbut.Height - 2);

						pthGb.CenterPoint = new PointF(BRbut.Width / 2, BRbut.Height / 2);

						e.Graphics.FillRectangle(pthGb, 0, 0, BRbut.Width, BRbut.Height);
						path.Dispose();
						pthGb.Dispose();
					}
					else
					{
						e.Graphics.FillRectangle(Brushes.White, 1, 1,
						                         BRbut.Width - 2,
						                         BRbut.Height - 2);
					}
					e.Graphics.DrawLine(new Pen(Color.Black, 1.0F),
					                    MCbut.Width - 16, MCbut.Height - 4, MCbut.Width - 4, MCbut.Height - 4);
					e.Graphics.DrawLine(new Pen(Color.Black, 1.0F),
					                    MCbut.Width - 13, MCbut.Height - 7, MCbut.Width - 4, MCbut.Height - 7);
					e.Graphics.DrawLine(new Pen(Color.Black, 1.0F),
					                    MCbut.Width - 10, MCbut.Height - 10, MCbut.Width - 4, MCbut.Height - 10);
				}
			}

			/// <summary>
			/// Used to Get the pressed enter key while writing in the fonts text box
			/// </summary>
			private void fontText_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
			{
				// Enter moves focus to the font list and copies the list's current item back into
				// the box. The name the user typed is replaced by the full family name that the
				// prefix search picked.
				if (e.KeyCode == Keys.Return)
				{
					fontList.Focus();
					fontText.Text = (string) fontList.SelectedItem;
				}
			}

			/// <summary>
			/// For font size text box
			/// </summary>
			private void fontSizeText_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
			{
				// Key codes 48–57 are Keys.D0–D9 and 96–105 are NumPad0–NumPad9, so only digit
				// keys search. FindString returns -1 when no item starts with the text, which
				// clears the selection. With items "10" and "12", typing "1" selects "10" and then
				// "12" selects "12".
				if (((int) e.KeyCode >= 48 && (int) e.KeyCode <= 57) || ((int) e.KeyCode >= 96 && (int) e.KeyCode <= 105))
				{
					fontSizeList.SelectedIndex =
						fontSizeList.FindString(fontSizeText.Text);
				}
			}

			/// <summary>
			/// Used to Get the pressed keys while writing in the fonts text box
			/// </summary>
			private void fontText_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
			{
				// The index is kept so that a search with no match can put the previous selection
				// back.
				int oldIndex = fontList.SelectedIndex;
				// Codes 65–90 are Keys.A to Keys.Z, so only letter keys run the prefix search.
				// Backspace and digits do not.
				if ((int) e.KeyCode >= 65 && (int) e.KeyCode <= 90)
				{
					fontList.SelectedIndex = fontList.FindString(fontText.Text);
				}
				// FindString gives -1 on no match. Restoring oldIndex means typing "Arx" when no
				// family starts with it keeps the last match, such as "Arial", selected.
				if (fontList.SelectedIndex < 0)
				{
					fontList.SelectedIndex = oldIndex;
				}
			}

			/// <summary>
			/// Used to set the fonttext and for sample update
			/// </summary>
			private void fontList_SelectedIndexChanged(object sender, System.EventArgs e)
			{
				// While fontText has focus, the change came from typing, so the typed prefix is
				// left alone rather than overwritten with the full name.
				if (!fontText.Focused)
				{
					fontText.Text = fontList.SelectedItem.ToString();
				}
				// Invalidate makes testText_Paint run again and rebuild the sample font from the
				// new selection.
				testText.Invalidate();

			}

			/// <summary>
			/// Used to update the rizing option of font without letting the fontSizeText
			/// focus
			/// </summary>
			private void fontSizeText_Leave(object sender, System.EventArgs e)
			{
				// Repaints the sample when the size box loses focus, so a size typed without any
				// list match still reaches float.Parse in testText_Paint.
				testText.Invalidate();
			}

			/// <summary>
			/// Used to Get the pressed enter key while writing in the fonts text box
			/// </summary>
			private void fontSizeText_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
			{
				if (e.KeyCode == Keys.Return)
				{
					// Enter only moves focus to the size list; because fontSizeText is then no
					// longer focused, later list changes can write into it.
					fontSizeList.Focus();
				}

			}

			/// <summary>
			/// Used to set the fonttext and for sample update
			/// </summary>
			private void fontSizeList_SelectedIndexChanged(object sender, System.EventArgs e)
			{
				// Same guard as the font list: while the size box has focus, the typed digits are
				// kept.
				if (!fontSizeText.Focused)
				{
					fontSizeText.Text = fontSizeList.SelectedItem.ToString();
				}
				testText.Invalidate();
			}

			/// <summary>
			/// Used to refresh the sample
			/// </summary>
			private void FontChecksClick(object sender, System.EventArgs e)
			{
				// The style check boxes are read in testText_Paint, so a repaint is all that is
				// needed here.
				testText.Invalidate();
			}

			/// <summary>
			/// Used to Get the font color
			/// </summary>
			private void FNcol_Click(object sender, System.EventArgs e)
			{
				// newCol holds a dialog only while it is shown; it is disposed and cleared
				// afterwards. On Cancel, foreCol keeps its old value and nothing is redrawn.
				newCol = new System.Windows.Forms.ColorDialog();
				if (newCol.ShowDialog() == DialogResult.OK)
				{
					foreCol = newCol.Color;
					testText.Invalidate();

				}
				newCol.Dispose();
				newCol = null;
			}

			/// <summary>
			/// Used to paint the sample
			/// </summary>
			private void testText_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
			{
				// The family is rebuilt from the list's selected name on every paint, so the
				// sample always follows the list and not the name box.
				FontFamily fntFamily = new FontFamily((string) fontList.SelectedItem);
                FontStyle fStyle = FontStyle.Regular;

				// When a family has no Regular face, the Bold and Italic boxes are forced to match
				// the faces it has. For example, a family with only Bold and Bold Italic gets Bold
				// checked and locked. Italic stays enabled in that case, because Bold Italic
				// exists but Italic does not.
				if (!fntFamily.IsStyleAvailable(FontStyle.Regular))
				{
					if
						(
						fntFamily.IsStyleAvailable(FontStyle.Bold)
						&& fntFamily.IsStyleAvailable(FontStyle.Bold | FontStyle.Italic)
						)
					{
						boldF.Checked = true;
						boldF.Enabled = false;
						italF.Enabled = true;
					}
					else if
						(
						!fntFamily.IsStyleAvailable(FontStyle.Bold)
						&& !fntFamily.IsStyleAvailable(FontStyle.Bold | FontStyle.Italic)
						)
					{
						boldF.Enabled = false;
					}
					else
					{
						boldF.Enabled = true;
					}

					if
						(
						fntFamily.IsStyleAvailable(FontStyle.Italic)
						&& fntFamily.IsStyleAvailable(FontStyle.Bold | FontStyle.Italic)
						)
					{
						italF.Checked = true;
						italF.Enabled = false;
						boldF.Enabled = true;
					}

					else if
						(
						!fntFamily.IsStyleAvailable(FontStyle.Italic)
						&& !fntFamily.IsStyleAvailable(FontStyle.Bold | FontStyle.Italic)
						)
					{
						italF.Enabled = false;
					}

					else
					{
						italF.Enabled = true;
					}
				}

				else
				{
					// A family with a Regular face re-enables both boxes but keeps their checked
					// state, including a check forced by an earlier family.
					boldF.Enabled = true;
					italF.Enabled = true;
				}

				// The four check boxes are OR-ed into one FontStyle, so Bold and Underline
				// together give Bold | Underline.
				if (boldF.Checked)
				{
					fStyle |= FontStyle.Bold;
				}
				if (italF.Checked)
				{
					fStyle |= FontStyle.Italic;
				}
				if (underF.Checked)
				{
					fStyle |= FontStyle.Underline;
				}
				if (strikeF.Checked)
				{
					fStyle |= FontStyle.Strikeout;
				}

				// The size text is parsed as a number, so the size box must hold a number
				// when the preview paints.
				Font newFont = new Font(fntFamily, float.Parse(fontSizeText.Text), fStyle);
				testText.Font = newFont;

				// An alpha of 0 means transparent, so the sample shows white instead.
				if (backCol.A == 0) // Is the color transparent
				{
					testText.BackColor = Color.White;
				}
				else
				{
					testText.BackColor = backCol;
				}
				testText.ForeColor = foreCol;
			}

			/// <summary>
			/// Used to get the background color from ColorDialog
			/// </summary>
			private void BKcol_Click(object sender, System.EventArgs e)
			{
				newCol = new System.Windows.Forms.ColorDialog();
				if (newCol.ShowDialog() == DialogResult.OK)
				{
					backCol = newCol.Color;
					testText.Invalidate();

				}
				newCol.Dispose();
				newCol = null;
			}

			/// <summary>
			/// This is the cancle buuton of the CellPropDlg
			/// </summary>
			private void CANCbut_Click(object sender, System.EventArgs e)
			{
				// Cancel leaves bOk untouched, so only the OK path sets it; focus goes back to
				// parReport before the dialog closes.
				DialogResult = DialogResult.Cancel;
				parReport.Focus();
				Close();
			}

			/// <summary>
			/// This is the OK buuton of the CellPropDlg
			/// </summary>
			private void OKbut_Click(object sender, System.EventArgs e)
			{
				// bOk is set alongside DialogResult, so the OK outcome can be read from either one
				// after the dialog closes.
				DialogResult = DialogResult.OK;
				bOk = true;

				parReport.Focus();
				Close();
			}

			/// <summary>
			/// Used to show the color of Choosen fonts color
			/// </summary>
			private void FNcol_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
			{
				// The swatch fills a 23 by 13 rectangle at (8, 5). DrawRectangle then outlines the
				// same rectangle, covering one extra pixel on the right and bottom.
				e.Graphics.FillRectangle(new SolidBrush(foreCol),
				                         8, 5, 23, 13);
				e.Graphics.DrawRectangle(Pens.Black, 8, 5, 23, 13);
			}

			/// <summary>
			/// Used to show the color of Choosen background color
			/// </summary>
			private void BKcol_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
			{
				e.Graphics.FillRectangle(new SolidBrush(backCol),
				                         8, 5, 23, 13);
				// Color equality compares the colour's name as well as its ARGB value, so only the
				// named Color.Transparent gets the cross. A colour built with alpha 0 does not
				// match. The two diagonals join opposite corners of the swatch.
				if (backCol == Color.Transparent)
				{
					e.Graphics.DrawLine(Pens.Black, 8, 5, 31, 18);
					e.Graphics.DrawLine(Pens.Black, 31, 5, 8, 18);
				}
				e.Graphics.DrawRectangle(Pens.Black, 8, 5, 23, 13);
			}

			/// <summary>
			/// Used to let the attributes of a cell and let him to take their own values 
			/// </summary>
			/// <param name="cell"> set the attributes of this cell </param>
			public void SetProperties(SCellProp cell)
			{
				// cellData is turned into a string with new string, and decodeText shows cellDec
				// unchanged.
				cellText.Text = new string(cell.cellData);
				decodeText.Text = cell.cellDec;

				// The four cell types map to fixed combo item strings, spelled as the combo holds
				// them. There is no default branch, so any other value leaves the combo as it was.
				switch (cell.cellType)
				{
					case SCellProp.CellType.String:
						cellTypeCombo.SelectedItem = "String";
						break;

					case SCellProp.CellType.Expression:
						cellTypeCombo.SelectedItem = "Expression";
						break;

					case SCellProp.CellType.Active:
						cellTypeCombo.SelectedItem = "Refference";
						break;

					case SCellProp.CellType.Pattern:
						cellTypeCombo.SelectedItem = "Pattern";
						break;
				}

				// The flags must match exactly. NoWrap alone gives "Cut", NoClip | NoWrap gives
				// "No wrap", and anything else, including no flags or NoWrap | LineLimit, falls to
				// "Wrap".
				switch (cell.cellFormat.FormatFlags)
				{
					case StringFormatFlags.NoWrap:
						textWrapCombo.SelectedItem = "Cut";
						break;

					case StringFormatFlags.NoClip | StringFormatFlags.NoWrap:
						textWrapCombo.SelectedItem = "No wrap";
						break;

					default:
						textWrapCombo.SelectedItem = "Wrap";
						break;
				}

				// Alignment is the horizontal placement and LineAlignment the vertical one. Each
				// of their nine Near/Center/Far pairs picks one button, which is passed to
				// AlignBut_Click as if it had been clicked.
				if (cell.cellFormat.Alignment == StringAlignment.Near &&
				    cell.cellFormat.LineAlignment == StringAlignment.Near)
				{
					AlignBut_Click(TLbut, new EventArgs());
				}

				else if (cell.cellFormat.Alignment == StringAlignment.Center &&
				         cell.cellFormat.LineAlignment == StringAlignment.Near)
				{
					AlignBut_Click(TCbut, new EventArgs());
				}

				else if (cell.cellFormat.Alignment == StringAlignment.Far &&
				         cell.cellFormat.LineAlignment == StringAlignment.Near)
				{
					AlignBut_Click(TRbut, new EventArgs());
				}

				else if (cell.cellFormat.Alignment == StringAlignment.Near &&
				         cell.cellFormat.LineAlignment == StringAlignment.Center)
				{
					AlignBut_Click(MLbut, new EventArgs());
				}

				else if (cell.cellFormat.Alignment == StringAlignment.Center &&
				         cell.cellFormat.LineAlignment == StringAlignment.Center)
				{
					AlignBut_Click(MCbut, new EventArgs());
				}

				else if (cell.cellFormat.Alignment == StringAlignment.Far &&
				         cell.cellFormat.LineAlignment == StringAlignment.Center)
				{
					AlignBut_Click(MRbut, new EventArgs());
				}

				else if (cell.cellFormat.Alignment == StringAlignment.Near &&
				         cell.cellFormat.LineAlignment == StringAlignment.Far)
				{
					AlignBut_Click(BLbut, new EventArgs());
				}

				else if (cell.cellFormat.Alignment == StringAlignment.Center &&
				         cell.cellFormat.LineAlignment == StringAlignment.Far)
				{
					AlignBut_Click(BCbut, new EventArgs());
				}

				else if (cell.cellFormat.Alignment == StringAlignment.Far &&
				         cell.cellFormat.LineAlignment == StringAlignment.Far)
				{
					AlignBut_Click(BRbut, new EventArgs());
				}

				// These lines only check boxes; none is unchecked here, so a box that starts
				// checked stays checked.
				if (cell.cellFont.Bold)
				{
					boldF.Checked = true;
				}
				if (cell.cellFont.Italic)
				{
					italF.Checked = true;
				}
				if (cell.cellFont.Underline)
				{
					underF.Checked = true;
				}
				if (cell.cellFont.Strikeout)
				{
					strikeF.Checked = true;
				}

				// The colours go into fields rather than controls, because testText_Paint,
				// FNcol_Paint and BKcol_Paint read them directly.
				backCol = cell.bkCol;
				foreCol = cell.textCol;
				frameCol = cell.frmCol;
				// The loop length comes from cell.bFrame, so bFrames, fStyles and cell.frameStyle
				// must each hold at least that many entries.
				for (int frmInd = 0; frmInd < cell.bFrame.Length; frmInd++)
				{
					bFrames[frmInd] = cell.bFrame[frmInd];
					fStyles[frmInd] = cell.frameStyle[frmInd];
				}

				// Setting SelectedItem can raise fontList_SelectedIndexChanged, which copies the
				// name and repaints the sample. The name box is then set explicitly in case that
				// handler skipped it.
				fontList.SelectedItem = cell.cellFont.FontFamily.Name;
				fontText.Text = cell.cellFont.FontFamily.Name;
				// Size.ToString and the later float.Parse in testText_Paint both use the current
				// culture, so 9.75 comes back as the same value whether it is written "9.75" or
				// "9,75".
				fontSizeText.Text = cell.cellFont.Size.ToString();
			}
		}
		#endregion

		#region Private Class CombinedCells

		/// <summary>
		/// This class is for combining many cells in one area;
		/// </summary>
		private partial class CombinedCells
		{
			/// <summary>
			/// A rectangle (comprise two points, and with a certain
			/// width and height) will be used to determine the combined cell
			/// and determine their heigth and width.
			/// </summary>
			Rectangle[] combiCells;
			/// <summary>
			/// The array starts empty rather than null, so Length checks in add and delete work
			/// from the first call.
			/// </summary>
			public CombinedCells()
			{
				combiCells = new Rectangle[0];
			}

			/// <summary>
			/// Construct a rectangle which is comprised of the indicated two
			/// </summary>
			/// <param name="upleft">Start point </param>
			/// <param name="downright">End point</param>
			public void AddCombiCell(Point upleft, Point downright)
			{
				// Each add grows the array by one and copies it. The size is downright minus
				// upleft, so (2,3) and (5,7) give a 3 by 4 rectangle. Points given in the other
				// order produce a negative width or height, and no check rejects them.
				Array.Resize(ref combiCells, combiCells.Length + 1);
				combiCells[combiCells.Length - 1] =
					new Rectangle(upleft,
					              new Size
					              	(downright.X - upleft.X, downright.Y - upleft.Y));
			}

			/// <summary>
			/// Removes the first rectangle whose Location equals upleft. If none matches, the loop
			/// ends with index equal to Length and nothing changes. If several share the point,
			/// only the first is removed.
			/// </summary>
			public void DelCombiCell(Point upleft)
			{
				int index = 0;
				for (index = 0; index < combiCells.Length; index++)
				{
					if (combiCells[index].Location.Equals(upleft))
					{
						break;
					}
				}
				if (index < combiCells.Length)
				{
					// Later entries shift down one place before the last slot is trimmed, so the
					// order of the remaining rectangles is kept.
					for (int ii = index; ii < combiCells.Length - 1; ii++)
					{
						combiCells[ii] = combiCells[ii + 1];
					}
					Array.Resize(ref combiCells, combiCells.Length - 1);
				}
			}
		}
		  #endregion
	}
}
