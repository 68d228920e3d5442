/*
 * Builds and drives a tool-window dialog for editing the properties of selected report cells, with
 * tabs for text, font and frame settings. The constructor creates every control in code and wires
 * shared handlers, such as one paint and one click handler for all nine alignment buttons and one
 * painter for the three frame-preset buttons. The frame state lives in the parallel arrays bFrames
 * (widths) and fStyles (dash styles), indexed by side. The frame-preset buttons write to these
 * arrays, and the sample label repaints from them. The dialog closes itself with Cancel when it
 * loses focus, unless it is pinned, a color picker is open, or OK has been pressed. The owning
 * designer calls CellSelection to switch between single-cell and multi-cell editing while the
 * dialog stays open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Configurator.Configuration.Components.PrintFormEditor
{
    public partial class ReportDesigner : UserControl
    {
        private partial class CellPropDlg : Form
        {
            /// <summary>
            /// Line width that the frame-preset buttons copy into bFrames; it starts at 1, and 0 in
            /// bFrames means no line on that side.
            /// </summary>
            private byte bCurFwidth = 1;
            /// <summary>
            /// Index of the frame side currently highlighted under the mouse in the sample; 255
            /// means nothing is highlighted and matches no case in ClearFrameSelection.
            /// </summary>
            private byte bCurFsel = 255;
            /// <summary>
            /// Transparent until the user picks a color; it is copied into the font sample label
            /// when the dialog is built.
            /// </summary>
            public Color backCol = Color.Transparent;
            public Color foreCol = Color.Black;
            public Color frameCol = Color.Black;
            /// <summary>
            /// One dash style per frame line, with the same indices as bFrames: 0 top, 1 bottom, 2
            /// left, 3 right, 4 inner vertical, 5 inner horizontal. Unset entries hold the enum
            /// default, Solid.
            /// </summary>
            public readonly DashStyle[] fStyles = new DashStyle[6];
            /// <summary>
            /// Line width per frame side, indexed like fStyles; 0 means the side has no line, which
            /// is also the state after construction and after CLRbut.
            /// </summary>
            public readonly byte[] bFrames = new byte[6];

            private readonly TabControl Tabs = new TabControl();

            /// <summary>
            /// Builds the entire layout by hand with absolute pixel positions. selMode decides at
            /// build time whether the text inputs and the inner-frame button start enabled;
            /// CellSelection changes this later.
            /// </summary>
            public CellPropDlg(ReportDesigner.SelectionMode sMod, ReportDesigner parent)
            {
                parReport = parent;
                selMode = sMod;
                this.StartPosition = FormStartPosition.CenterScreen;
                this.Text = "Properties";
                this.Size = new Size(350, 325);
                ShowInTaskbar = false;
                FormBorderStyle = FormBorderStyle.FixedToolWindow;
                TopMost = true;

                Tabs.Location = new Point(0, 0);
                // The tab control leaves a 55-pixel strip at the bottom of the 350x325 form for
                // the OK, Cancel and pin buttons. For example, it is 345x270 here, and the buttons
                // sit at y = 325 - 50 = 275.
                Tabs.Size = new Size(this.Width - 5, this.Height - 55);
                Tabs.TabPages.Add("Text");
                Tabs.TabPages.Add("Font");
                Tabs.TabPages.Add("Frame");

                this.Controls.Add(Tabs);

                OKbut = new Button();
                OKbut.Text = "OK";
                // OK and Cancel are right-aligned from the form width: OK at 350 - 165 = 185, and
                // Cancel 80 pixels further right at 265, so they stay side by side.
                OKbut.Location = new Point(this.Width - 165, this.Height - 50);
                OKbut.Size = new Size(75, 23);
                this.Controls.Add(OKbut);
                OKbut.Click += new EventHandler(this.OKbut_Click);

                CANCbut = new Button();
                CANCbut.Text = "Cancel";
                CANCbut.Location = new Point(this.Width - 85, this.Height - 50);
                CANCbut.Size = new Size(75, 23);
                this.Controls.Add(CANCbut);
                CANCbut.Click += new EventHandler(this.CANCbut_Click);

                // The pin toggle sits at the bottom-left corner. It starts with the unpinned
                // image, and FIXbut_Click swaps the image and the flag.
                FIXbut = new Button();
                FIXbut.BackgroundImage = Configurator.Properties.Resources.UnFix;
                FIXbut.ImageAlign = ContentAlignment.MiddleCenter;
                FIXbut.BackgroundImageLayout = ImageLayout.Stretch;
                FIXbut.Location = new Point(5, this.Height - 50);
                FIXbut.Size = new Size(23, 23);
                FIXbut.Click += new EventHandler(this.FIXbut_Click);
                this.Controls.Add(FIXbut);

                #region text

                // The tab pages are read back by index, so these indices depend on the order of
                // the Add calls above: Text, then Font, then Frame.
                TabPage textTab = Tabs.TabPages[0];
                TabPage fontTab = Tabs.TabPages[1];
                TabPage frameTab = Tabs.TabPages[2];

                #region Text tab

                // A single GroupBox variable is reused for each group on all three tabs. Each new
                // box replaces the reference only after the previous one has been added to its
                // tab.
                GroupBox alignBox = null;

                Label tLabel = null;

                tLabel = new Label();
                tLabel.Text = "Cell type:";
                tLabel.TextAlign = ContentAlignment.MiddleLeft;
                tLabel.Location = new Point(2, 117);
                tLabel.AutoSize = true;
                textTab.Controls.Add(tLabel);

                // The items are added in a fixed order and the first one is preselected, so any
                // code that maps the selected index to a cell type depends on this order.
                cellTypeCombo = new ComboBox();
                cellTypeCombo.DropDownStyle = ComboBoxStyle.DropDownList;
                cellTypeCombo.Items.Add("String");
                cellTypeCombo.Items.Add("Expression");
                cellTypeCombo.Items.Add("Refference");
                cellTypeCombo.Items.Add("Pattern");
                cellTypeCombo.SelectedItem = cellTypeCombo.Items[0];
                cellTypeCombo.Location = new Point(5, 135);
                cellTypeCombo.Size = new Size(205, 25);
                textTab.Controls.Add(cellTypeCombo);

                tLabel = new Label();
                tLabel.Text = "Text wrap:";
                tLabel.TextAlign = ContentAlignment.MiddleLeft;
                tLabel.Location = new Point(2, 158);
                tLabel.AutoSize = true;
                textTab.Controls.Add(tLabel);

                // The wrap mode list also starts on its first entry, so a new dialog always shows
                // the first mode until it is changed.
                textWrapCombo = new ComboBox();
                textWrapCombo.DropDownStyle = ComboBoxStyle.DropDownList;
                textWrapCombo.Items.Add("No wrap");
                textWrapCombo.Items.Add("Wrap");
                textWrapCombo.Items.Add("Cut");
                textWrapCombo.SelectedItem = textWrapCombo.Items[0];
                textWrapCombo.Location = new Point(5, 175);
                textWrapCombo.Size = new Size(205, 25);
                textTab.Controls.Add(textWrapCombo);

                // The width is taken from the form width less 22 pixels, so the text box fills the
                // tab page. It is enabled only when a single cell is selected, because one text
                // cannot be typed into several cells at once.
                cellText = new TextBox();
                cellText.Location = new Point(5, 10);
                cellText.Size = new Size(this.Width - 22, 103);
                cellText.Multiline = true;
                cellText.WordWrap = true;
                cellText.ScrollBars = ScrollBars.Vertical;
                textTab.Controls.Add(cellText);
                if (selMode != SelectionMode.Cell) cellText.Enabled = false;

                decLabel = new Label();
                decLabel.Text = "Decoding:";
                decLabel.TextAlign = ContentAlignment.MiddleLeft;
                decLabel.Location = new Point(2, 201);
                decLabel.AutoSize = true;
                textTab.Controls.Add(decLabel);

                decodeText = new TextBox();
                decodeText.Location = new Point(5, 218);
                decodeText.Size = new Size(205, 25);
                textTab.Controls.Add(decodeText);
                decodeText.BringToFront();
                // The decoding field follows the same rule as the cell text: it is editable only
                // in single-cell mode.
                if (selMode != SelectionMode.Cell) decodeText.Enabled = false;

                // The alignment group is placed from the right edge of the tab control at
                // Tabs.Width - 130, which gives 215 here. That is just past the right end of the
                // 205-pixel combo boxes.
                alignBox = new GroupBox();
                alignBox.Text = "Alignment";
                alignBox.Location = new Point(Tabs.Width - 130, 130);
                alignBox.Size = new Size(120, 110);
                textTab.Controls.Add(alignBox);

                // The nine alignment buttons form a 3x3 grid. The columns at x = 10, 45 and 80 are
                // left, center and right, and the rows at y = 19, 47 and 75 are top, middle and
                // bottom. All nine share AlignBut_Paint and AlignBut_Click, which tell them apart
                // by sender.
                TLbut = new Button();
                TLbut.Location = new Point(10, 19);
                TLbut.Size = new Size(30, 24);

                TLbut.FlatStyle = FlatStyle.Popup;
                alignBox.Controls.Add(TLbut);
                TLbut.Paint += new PaintEventHandler(this.AlignBut_Paint);
                TLbut.Click += new EventHandler(this.AlignBut_Click);

                MLbut = new Button();
                MLbut.Location = new Point(10, 47);
                MLbut.Size = new Size(30, 24);

                MLbut.FlatStyle = FlatStyle.Popup;
                MLbut.Text = "";
                alignBox.Controls.Add(MLbut);
                MLbut.Paint += new PaintEventHandler(this.AlignBut_Paint);
                MLbut.Click += new EventHandler(this.AlignBut_Click);

                BLbut = new Button();
                BLbut.Location = new Point(10, 75);
                BLbut.Size = new Size(30, 24);

                BLbut.FlatStyle = FlatStyle.Popup;
                BLbut.Text = "";
                alignBox.Controls.Add(BLbut);
                BLbut.Paint += new PaintEventHandler(this.AlignBut_Paint);
                BLbut.Click += new EventHandler(this.AlignBut_Click);

                TCbut = new Button();
                TCbut.Location = new Point(45, 19);
                TCbut.Size = new Size(30, 24);

                TCbut.FlatStyle = FlatStyle.Popup;
                TCbut.Text = "";
                alignBox.Controls.Add(TCbut);
                TCbut.Paint += new PaintEventHandler(this.AlignBut_Paint);
                TCbut.Click += new EventHandler(this.AlignBut_Click);

                MCbut = new Button();
                MCbut.Location = new Point(45, 47);
                MCbut.Size = new Size(30, 24);

                MCbut.FlatStyle = FlatStyle.Popup;
                MCbut.Text = "";
                alignBox.Controls.Add(MCbut);
                MCbut.Paint += new PaintEventHandler(this.AlignBut_Paint);
                MCbut.Click += new EventHandler(this.AlignBut_Click);

                BCbut = new Button();
                BCbut.Location = new Point(45, 75);
                BCbut.Size = new Size(30, 24);

                BCbut.FlatStyle = FlatStyle.Popup;
                BCbut.Text = "";
                alignBox.Controls.Add(BCbut);
                BCbut.Paint += new PaintEventHandler(this.AlignBut_Paint);
                BCbut.Click += new EventHandler(this.AlignBut_Click);

                TRbut = new Button();
                TRbut.Location = new Point(80, 19);
                TRbut.Size = new Size(30, 24);

                TRbut.FlatStyle = FlatStyle.Popup;
                TRbut.Text = "";
                alignBox.Controls.Add(TRbut);
                TRbut.Paint += new PaintEventHandler(this.AlignBut_Paint);
                TRbut.Click += new EventHandler(this.AlignBut_Click);

                MRbut = new Button();
                MRbut.Location = new Point(80, 47);
                MRbut.Size = new Size(30, 24);

                MRbut.FlatStyle = FlatStyle.Popup;
                MRbut.Text = "";
                alignBox.Controls.Add(MRbut);
                MRbut.Paint += new PaintEventHandler(this.AlignBut_Paint);
                MRbut.Click += new EventHandler(this.AlignBut_Click);

                BRbut = new Button();
                BRbut.Location = new Point(80, 75);
                BRbut.Size = new Size(30, 24);

                BRbut.FlatStyle = FlatStyle.Popup;
                BRbut.Text = "";
                alignBox.Controls.Add(BRbut);
                BRbut.Paint += new PaintEventHandler(this.AlignBut_Paint);
                BRbut.Click += new EventHandler(this.AlignBut_Click);

                #endregion

                #region Font tab

                // The font name box starts as Arial. Typing in it is handled by the key handlers,
                // which work with the family list below.
                fontText = new TextBox();
                fontText.Text = "Arial";
                fontText.Location = new Point(5, 10);
                fontText.Size = new Size(270, 25);
                fontTab.Controls.Add(fontText);
                fontText.Leave += new EventHandler(this.fontSizeText_Leave);
                fontText.KeyDown += new KeyEventHandler(this.fontText_KeyDown);
                fontText.KeyUp += new KeyEventHandler(this.fontText_KeyUp);

                // Single selection, because a cell uses exactly one font family.
                fontList = new System.Windows.Forms.ListBox();
                fontList.Location = new Point(5, 35);
                fontList.Size = new Size(270, 100);
                fontList.SelectionMode = System.Windows.Forms.SelectionMode.One;

                // The list is filled from the font families installed on the running machine, so
                // its contents differ from one system to another.
                System.Drawing.Text.InstalledFontCollection ifc = new System.Drawing.Text.InstalledFontCollection();

                foreach (FontFamily ff in ifc.Families)
                {
                    fontList.Items.Add(ff.Name);
                }
                // Preselects the entry that matches the default name in the text box. The ListBox
                // gets a selection only if that family appears among the installed names.
                fontList.SelectedItem = fontText.Text;
                fontTab.Controls.Add(fontList);
                fontList.SelectedIndexChanged += new EventHandler(this.fontList_SelectedIndexChanged);

                // The size box starts at 8, which also matches the first entry of the size list
                // below. That lets the preselection on that list succeed.
                fontSizeText = new TextBox();
                fontSizeText.Text = "8";
                fontSizeText.Location = new Point(Tabs.Width - 65, 10);
                fontSizeText.Size = new Size(50, 625);
                fontTab.Controls.Add(fontSizeText);
                fontSizeText.KeyDown += new KeyEventHandler(this.fontSizeText_KeyDown);
                fontSizeText.Leave += new EventHandler(this.fontSizeText_Leave);
                fontSizeText.KeyUp += new KeyEventHandler(this.fontSizeText_KeyUp);

                fontSizeList = new System.Windows.Forms.ListBox();
                fontSizeList.Location = new Point(Tabs.Width - 65, 35);
                fontSizeList.Size = new Size(50, 100);
                fontSizeList.SelectionMode = System.Windows.Forms.SelectionMode.One;

                // Builds 16 sizes. While h + 8 is at most 18 (h from 0 to 10), the sizes go up by
                // 1: 8 through 18. For h from 11 to 15, 18 + (h - 10) * 2 gives 20, 22, 24, 26 and
                // 28. The three fixed sizes added next bring the list to 19 entries.
                for (int h = 0; h < 16; h++)
                {
                    if ((h + 8) <= 18) fontSizeList.Items.Add((h + 8).ToString());
                    else fontSizeList.Items.Add((18 + (h - 10) * 2).ToString());
                }
                fontSizeList.Items.Add("36");
                fontSizeList.Items.Add("48");
                fontSizeList.Items.Add("72");

                // Matches the size list to the text box, so the value "8" must be spelled exactly
                // as the list item.
                fontSizeList.SelectedItem = fontSizeText.Text;
                fontTab.Controls.Add(fontSizeList);
                fontSizeList.SelectedIndexChanged += new EventHandler(this.fontSizeList_SelectedIndexChanged);

                alignBox = new GroupBox();
                alignBox.Text = "Sample";
                alignBox.Location = new Point(Tabs.Width - 215, 135);
                alignBox.Size = new Size(200, 70);
                fontTab.Controls.Add(alignBox);

                // The sample text includes Cyrillic letters as well as Latin ones, so the preview
                // shows whether the chosen font has glyphs for both.
                testText = new Label();
                testText.Text = "AaBbCcАаБбВв";
                testText.Location = new Point(10, 20);
                testText.BackColor = backCol;
                testText.ForeColor = foreCol;
                testText.Size = new Size(180, 40);
                testText.BorderStyle = BorderStyle.Fixed3D;
                testText.TextAlign = ContentAlignment.MiddleCenter;
                // int.Parse is safe here only because fontSizeText was just set to "8". Building
                // the font from the two text boxes keeps the preview in step with the default
                // values shown.
                testText.Font = new Font(fontText.Text, int.Parse(fontSizeText.Text));
                alignBox.Controls.Add(testText);
                testText.Paint += new PaintEventHandler(this.testText_Paint);

                // The style checkboxes all share one click handler, FontChecksClick, which can
                // combine the four flags into a single font style.
                alignBox = new GroupBox();
                alignBox.Text = "Advanced";
                alignBox.Location = new Point(5, 135);
                alignBox.Size = new Size(120, 105);
                fontTab.Controls.Add(alignBox);

                boldF = new CheckBox();
                boldF.Text = "Bold";
                boldF.Location = new Point(10, 15);
                boldF.Size = new Size(60, 25);
                boldF.TextAlign = ContentAlignment.MiddleLeft;
                alignBox.Controls.Add(boldF);
                boldF.Click += new EventHandler(this.FontChecksClick);

                italF = new CheckBox();
                italF.Text = "Italic";
                italF.Location = new Point(10, 35);
                italF.Size = new Size(60, 25);
                italF.TextAlign = ContentAlignment.MiddleLeft;
                alignBox.Controls.Add(italF);
                italF.Click += new EventHandler(this.FontChecksClick);

                underF = new CheckBox();
                underF.Text = "Underlined";
                underF.Location = new Point(10, 55);
                underF.Size = new Size(80, 25);
                underF.TextAlign = ContentAlignment.MiddleLeft;
                alignBox.Controls.Add(underF);
                underF.Click += new EventHandler(this.FontChecksClick);

                strikeF = new CheckBox();
                strikeF.Text = "Strikeout";
                strikeF.Location = new Point(10, 75);
                strikeF.Size = new Size(80, 25);
                strikeF.TextAlign = ContentAlignment.MiddleLeft;
                alignBox.Controls.Add(strikeF);
                strikeF.Click += new EventHandler(this.FontChecksClick);

                // The color buttons right-align their text and draw a color swatch in their own
                // paint handlers, on the free space at the left.
                BKcol = new Button();
                BKcol.Text = "Back color";
                BKcol.TextAlign = ContentAlignment.MiddleRight;
                BKcol.Location = new Point(Tabs.Width - 214, 213);
                BKcol.Size = new Size(95, 25);
                fontTab.Controls.Add(BKcol);
                BKcol.Paint += new PaintEventHandler(this.BKcol_Paint);
                BKcol.Click += new EventHandler(this.BKcol_Click);

                FNcol = new Button();
                FNcol.Text = "Text color";
                FNcol.TextAlign = ContentAlignment.MiddleRight;
                FNcol.Location = new Point(Tabs.Width - 106, 213);
                FNcol.Size = new Size(90, 25);
                fontTab.Controls.Add(FNcol);
                FNcol.Paint += new PaintEventHandler(this.FNcol_Paint);
                FNcol.Click += new EventHandler(this.FNcol_Click);
                #endregion
                #region Frame tab

                // The frame sample label is a 186x106 canvas. frmLabel_Paint draws the current
                // bFrames and fStyles on it, and the mouse handlers let the user pick individual
                // sides.
                alignBox = new GroupBox();
                alignBox.Text = "Frame sample";
                alignBox.Location = new Point(5, 7);
                alignBox.Size = new Size(200, 130);
                frameTab.Controls.Add(alignBox);

                frmLabel = new Label();
                frmLabel.Location = new Point(7, 17);
                frmLabel.Size = new Size(186, 106);
                frmLabel.BorderStyle = BorderStyle.Fixed3D;
                frmLabel.Paint += new PaintEventHandler(this.frmLabel_Paint);
                frmLabel.MouseClick += new MouseEventHandler(this.frmLabel_MouseClick);
                // Mouse movement goes to the same handler as clicks, so the side under the pointer
                // can be tracked for highlighting. MouseLeave then clears that highlight.
                frmLabel.MouseMove += new MouseEventHandler(this.frmLabel_MouseClick);
                frmLabel.MouseLeave += new EventHandler(this.frmLabel_MouseLeave);
                alignBox.Controls.Add(frmLabel);

                alignBox = new GroupBox();
                alignBox.Text = "Line type";
                alignBox.Location = new Point(Tabs.Width - 138, 7);
                alignBox.Size = new Size(125, 130);
                frameTab.Controls.Add(alignBox);

                // The line-type label is both a picker and a preview. A click on it can choose the
                // width and style that the preset buttons apply next.
                ftypeLabel = new Label();
                ftypeLabel.Location = new Point(7, 17);
                ftypeLabel.Size = new Size(111, 106);
                ftypeLabel.BorderStyle = BorderStyle.Fixed3D;
                ftypeLabel.Paint += new PaintEventHandler(this.ftypeLabel_Paint);
                ftypeLabel.MouseClick += new MouseEventHandler(this.ftypeLabel_Click);
                alignBox.Controls.Add(ftypeLabel);

                // The three preset buttons have no text. FrmButPaint draws a small glyph on each
                // one, and they are placed 80 pixels apart along one row.
                CLRbut = new Button();
                CLRbut.Location = new Point(6, 142);
                CLRbut.Size = new Size(40, 40);
                CLRbut.Paint += new PaintEventHandler(this.FrmButPaint);
                CLRbut.Click += new EventHandler(this.CLRbut_Click);
                frameTab.Controls.Add(CLRbut);

                OUTFbut = new Button();
                OUTFbut.Location = new Point(85, 142);
                OUTFbut.Size = new Size(40, 40);
                OUTFbut.Paint += new PaintEventHandler(this.FrmButPaint);
                OUTFbut.Click += new EventHandler(this.OUTFbut_Click);
                frameTab.Controls.Add(OUTFbut);

                INFbut = new Button();
                INFbut.Location = new Point(165, 142);
                INFbut.Size = new Size(40, 40);
                INFbut.Paint += new PaintEventHandler(this.FrmButPaint);
                INFbut.Click += new EventHandler(this.INFbut_Click);
                // Inner lines exist only between cells, so the inner-frame preset is enabled only
                // when several cells are selected.
                if (selMode != SelectionMode.Cells) INFbut.Enabled = false;
                frameTab.Controls.Add(INFbut);

                FRcol = new Button();
                FRcol.Text = "Frame color";
                FRcol.TextAlign = ContentAlignment.MiddleRight;
                FRcol.Location = new Point(Tabs.Width - 106, 142);
                FRcol.Size = new Size(93, 40);
                FRcol.Paint += new PaintEventHandler(this.FRcol_Paint);
                FRcol.Click += new EventHandler(this.FRcol_Click);
                frameTab.Controls.Add(FRcol);

                #endregion

                #endregion

                // Registered last, so the auto-close logic is in place only after every control
                // has been built.
                this.Deactivate += new EventHandler(this.CellPropDlg_Deactivate);

                // Asks for a fixed width and height, in addition to the fixed tool-window border
                // style set above.
                this.SetStyle(ControlStyles.FixedHeight, true);
                this.SetStyle(ControlStyles.FixedWidth, true);
            }
            /// <summary>
            /// Gives focus back to the designer whenever the dialog closes, whether it closes
            /// through OK, Cancel or losing focus.
            /// </summary>
            protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
            {
                parReport.Focus();
            }
            #region Frame tab
            /// <summary>
            /// Called when the pointer leaves the frame sample. It resets the hover index to 255
            /// and redraws only the strip of the side that was highlighted. If nothing was
            /// highlighted, prevSel stays 255, no case in ClearFrameSelection matches, and nothing
            /// is redrawn.
            /// </summary>
            private void frmLabel_MouseLeave(object sender, EventArgs e)
            {
                byte prevSel = 255;
                // The value is saved before bCurFsel is reset, because ClearFrameSelection needs
                // the old index to know which strip to invalidate.
                if (bCurFsel != 255) prevSel = bCurFsel;
                bCurFsel = 255;
                ClearFrameSelection(prevSel);
            }
            #endregion

            #region external use

            /// <summary>
            /// Lets the designer switch the open dialog between single-cell and multi-cell editing
            /// without rebuilding it. Only Cell and Cells change any state. For any other mode,
            /// only selMode is stored.
            /// </summary>
            public void CellSelection(ReportDesigner.SelectionMode newSel)
            {
                selMode = newSel;

                // In single-cell mode, the text and decoding fields become editable and the
                // inner-frame preset is disabled. Each control is invalidated so that its enabled
                // look is redrawn at once. The frame sample is also redrawn so that it reflects
                // the new mode.
                if (selMode == ReportDesigner.SelectionMode.Cell)
                {
                    cellText.Enabled = true;
                    cellText.Invalidate();
                    decodeText.Enabled = true;
                    decodeText.Invalidate();
                    INFbut.Enabled = false;
                    INFbut.Invalidate();
                    frmLabel.Invalidate();
                }
                else
                    if (selMode == ReportDesigner.SelectionMode.Cells)
                    {
                        // In multi-cell mode, the settings are the reverse of single-cell mode: no
                        // shared text, but inner lines can be applied between cells.
                        cellText.Enabled = false;
                        cellText.Invalidate();
                        decodeText.Enabled = false;
                        decodeText.Invalidate();
                        INFbut.Enabled = true;
                        INFbut.Invalidate();
                        frmLabel.Invalidate();
                    }
            }
            #endregion

            /// <summary>
            /// Toggles pinning. When pinned, losing focus no longer closes the dialog (see
            /// CellPropDlg_Deactivate). The flat style and the image show which state is active.
            /// </summary>
            private void FIXbut_Click(object sender, EventArgs e)
            {
                if (bFix == false)
                {
                    bFix = true;
                    FIXbut.FlatStyle = FlatStyle.Flat;
                    FIXbut.BackgroundImage = Configurator.Properties.Resources.Fix;
                }
                else
                {
                    bFix = false;
                    FIXbut.FlatStyle = FlatStyle.Standard;
                    FIXbut.BackgroundImage = Configurator.Properties.Resources.UnFix;
                }
            }
            /// <summary>
            /// Losing focus normally cancels and closes the dialog. It stays open while pinned,
            /// while bOk is set, or while newCol is non-null. newCol is non-null only during a
            /// color picker's ShowDialog, which itself takes focus from this form; without that
            /// check, opening the picker would close the dialog.
            /// </summary>
            private void CellPropDlg_Deactivate(object sender, EventArgs e)
            {
                if ((bFix == false) && (newCol == null) && (bOk == false))
                {
                    this.DialogResult = DialogResult.Cancel;
                    parReport.Focus();
                    Close();
                }
            }

            #region Frame tab
            /// <summary>
            /// newCol is assigned before ShowDialog and reset to null afterwards, so the Deactivate
            /// handler can see that a picker is open. If the user cancels the picker, frameCol
            /// stays unchanged.
            /// </summary>
            private void FRcol_Click(object sender, EventArgs e)
            {
                // The chosen color is stored in frameCol. The frame sample, the line-type preview
                // and this button's swatch are then invalidated, because all three draw with it.
                newCol = new ColorDialog();
                if (newCol.ShowDialog() == DialogResult.OK)
                {
                    frameCol = newCol.Color;
                    frmLabel.Invalidate();
                    ftypeLabel.Invalidate();
                    FRcol.Invalidate();
                }
                // The dialog is disposed and the field cleared on both outcomes. Clearing newCol
                // re-arms the auto-close in Deactivate.
                newCol.Dispose();
                newCol = null;
            }

            /// <summary>
            /// Paints a 17x14 swatch of frameCol with a black outline near the left edge of the
            /// button. The right-aligned caption leaves that space free.
            /// </summary>
            private void FRcol_Paint(object sender, PaintEventArgs e)
            {
                e.Graphics.FillRectangle(new SolidBrush(frameCol), 7, 12, 17, 14);
                e.Graphics.DrawRectangle(Pens.Black, 7, 12, 17, 14);
            }

            /// <summary>
            /// Applies the current width and style only to the two inner lines: index 4, vertical,
            /// and index 5, horizontal. The outer sides are left as they are.
            /// </summary>
            private void INFbut_Click(object sender, EventArgs e)
            {
                bFrames[4] = bFrames[5] = bCurFwidth;
                fStyles[4] = fStyles[5] = curFStyle;
                frmLabel.Invalidate();
            }

            /// <summary>
            /// Applies the current width and style to the four outer sides, indices 0 to 3, and
            /// leaves the inner lines unchanged.
            /// </summary>
            private void OUTFbut_Click(object sender, EventArgs e)
            {
                for (int h = 0; h < 4; h++)
                {
                    bFrames[h] = bCurFwidth;
                    fStyles[h] = curFStyle;
                }
                frmLabel.Invalidate();
            }

            /// <summary>
            /// Removes every line by setting all six widths to 0. The dash styles in fStyles are
            /// kept, so a later preset can overwrite them.
            /// </summary>
            private void CLRbut_Click(object sender, EventArgs e)
            {
                for (int h = 0; h < 6; h++)
                {
                    bFrames[h] = 0;
                }
                frmLabel.Invalidate();
            }

            /// <summary>
            /// One painter for all three preset buttons, which tells them apart by sender. The
            /// square runs from 5 to 34 and the cross runs along 20, inside each 40x40 button.
            /// Lines that the preset sets are drawn solid. Lines it leaves alone are drawn as gray
            /// dots.
            /// </summary>
            private void FrmButPaint(object sender, PaintEventArgs e)
            {
                Graphics gr = e.Graphics;
                Pen pn = new Pen(Color.Gray, 2);
                pn.DashStyle = DashStyle.Dot;

                // Only the outer-frame button gets a solid black square. The clear and inner
                // buttons get a dotted square, because they do not set the outer sides.
                if (sender == OUTFbut)
                {
                    gr.DrawLine(new Pen(Color.Black, 2), new Point(5, 5), new Point(34, 5));
                    gr.DrawLine(new Pen(Color.Black, 2), new Point(5, 5), new Point(5, 34));
                    gr.DrawLine(new Pen(Color.Black, 2), new Point(34, 5), new Point(34, 34));
                    gr.DrawLine(new Pen(Color.Black, 2), new Point(5, 34), new Point(34, 34));
                }

                else
                {
                    gr.DrawLine(pn, new Point(5, 5), new Point(34, 5));
                    gr.DrawLine(pn, new Point(5, 5), new Point(5, 34));
                    gr.DrawLine(pn, new Point(34, 5), new Point(34, 34));
                    gr.DrawLine(pn, new Point(5, 34), new Point(34, 34));
                }

                // The inner button draws its cross in black when enabled and in solid gray when
                // disabled, so the cross follows the multi-cell state set by CellSelection. The
                // other buttons draw a dotted cross.
                if (sender.Equals(INFbut))
                {
                    if (INFbut.Enabled)
                    {
                        gr.DrawLine(new Pen(Color.Black, 2), new Point(20, 5), new Point(20, 34));
                        gr.DrawLine(new Pen(Color.Black, 2), new Point(5, 20), new Point(34, 20));
                    }
                    else
                    {
                        gr.DrawLine(new Pen(Color.Gray, 2), new Point(20, 5), new Point(20, 34));
                        gr.DrawLine(new Pen(Color.Gray, 2), new Point(5, 20), new Point(34, 20));
                    }
                }
                else
                {
                    gr.DrawLine(pn, new Point(20, 5), new Point(20, 34));
                    gr.DrawLine(pn, new Point(5, 20), new Point(34, 20));
                }

            }
            /// <summary>
            /// Invalidates only the strip around one frame side so that its hover highlight is
            /// repainted away. Each strip is 8 pixels thick and is inset from the label edges.
            /// Index 6 clears both inner lines at once, and any other value, such as 255, matches
            /// no case.
            /// </summary>
            private void ClearFrameSelection(byte bSel)
            {
                switch (bSel)
                {
                    // For the 186x106 sample, the top strip is at y = 3 and is 186 - 13 = 173
                    // wide. The bottom strip starts at 106 - 12 = 94.
                    case 0: frmLabel.Invalidate(new Rectangle(6, 3, frmLabel.Width - 13, 8)); break;
                    case 1: frmLabel.Invalidate(new Rectangle(6, frmLabel.Height - 12, frmLabel.Width - 13, 8)); break;
                    // The left strip is at x = 3. The right strip starts at 186 - 12 = 174. Both
                    // are 106 - 13 = 93 tall.
                    case 2: frmLabel.Invalidate(new Rectangle(3, 6, 8, frmLabel.Height - 13)); break;
                    case 3: frmLabel.Invalidate(new Rectangle(frmLabel.Width - 12, 6, 8, frmLabel.Height - 13)); break;
                    // The inner strips are centered 4 pixels either side of the middle: the
                    // vertical one at x = 93 - 4 = 89 and the horizontal one at y = 53 - 4 = 49.
                    case 4: frmLabel.Invalidate(new Rectangle(frmLabel.Width / 2 - 4, 6, 8, frmLabel.Height - 13)); break;
                    case 5: frmLabel.Invalidate(new Rectangle(6, frmLabel.Height / 2 - 4, frmLabel.Width - 13, 8)); break;
                    // Case 6 invalidates both inner strips, the same two rectangles as cases 4 and
                    // 5.
                    case 6: frmLabel.Invalidate(new Rectangle(frmLabel.Width / 2 - 4, 6, 8, frmLabel.Height - 13));
                        frmLabel.Invalidate(new Rectangle(6, frmLabel.Height / 2 - 4, frmLabel.Width - 13, 8)); break;
                }
                this.DialogResult = DialogResult.OK;
            }
            #endregion
        }
    }
}
