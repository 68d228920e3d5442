/*
 * Defines the report designer's grid model, its clipboard cell, two small input forms, saving and
 * painting. Each SRowProp owns an array of SCellProp cells, which are found by row index and then
 * column index. SColProp holds column settings, and Sect names a span of positions. ClipCell is a
 * serializable copy of a cell's content and look: CopyFromCell fills it from a cell, and
 * SCellProp.CopyFromClip writes it back onto another cell while leaving that cell's position
 * alone. SaveTable flattens the defaults, sections, columns, rows and cells into a Maket.
 * DrawFullScreen caches headers and sections in two bitmaps and blits the first one on each paint.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Configurator.UI.Components;

namespace Configurator.Configuration.Components.PrintFormEditor
{
    public partial class ReportDesigner : UserControl
    {
        #region Mebers

        #region Class Members
        /// <summary>
        /// Settings for one column, keyed by its grid index rather than by its position in the
        /// column array.
        /// </summary>
        class SColProp
        {
            public Color bkCol = Color.Transparent;
            public int index;
            public int iWidth;

            /// <summary>
            /// Copies all three fields, so a copy taken before an edit can restore the column
            /// exactly.
            /// </summary>
            public void CopyFrom(SColProp colProp)
            {
                index = colProp.index;
                bkCol = colProp.bkCol;
                iWidth = colProp.iWidth;
            }
        }
        /// <summary>
        /// One grid cell. A cell stores its own row and column, so it can be matched without
        /// relying on its position in the row's cell array.
        /// </summary>
        class SCellProp
        {
            /// <summary>
            /// Combined (4) is used as a flag bit on top of a base kind. SaveTable reads it with
            /// &amp;. For example, Combined|Expression = 6, and 6 &amp; Combined = 4, which marks
            /// the cell as combined.
            /// </summary>
            public enum CellType
            {
                Active = 0,
                String = 1,
                Expression = 2,
                Pattern = 3,
                Combined = 4
            }
            /// <summary>
            /// Masks off the Combined bit, keeping the low two bits. For example, 6 &amp; 3 = 2
            /// gives Expression, and a plain Pattern (3) stays 3.
            /// </summary>
            public static CellType NotCombiMask = CellType.Pattern;
            public CellType cellType = CellType.String;
            public int iCol;
            public int iRow;
            /// <summary>
            /// Kept as a char array. SaveTable turns it into a string with new string(...), and
            /// that gives an empty string when the array is null.
            /// </summary>
            public char[] cellData;
            public string cellDec;
            /// <summary>
            /// One entry per side, four sides. CopyFrom and SaveTable always index 0 to 3, so both
            /// arrays must have exactly four entries whenever they are non-null.
            /// </summary>
            public byte[] bFrame = new byte[4];
            public DashStyle[] frameStyle = new DashStyle[4] {DashStyle.Dash,DashStyle.Dash,DashStyle.Dash,
                                                                  DashStyle.Dash};
            public Font cellFont;
            public StringFormat cellFormat;
            /// <summary>
            /// -1 means no span is set. SaveTable writes the span only when iCol2 &gt; 0 and writes
            /// 0 otherwise.
            /// </summary>
            public int iCol2 = -1;
            public int iRow2 = -1;
            public Color bkCol = Color.Transparent;
            public Color textCol = Color.Black;
            public Color frmCol = Color.Black;

            /// <summary>
            /// The default font is cloned so each cell owns its own Font object. The default
            /// foreground colour is used for both the text and the frame. The new format starts at
            /// Near/Near, which is top-left.
            /// </summary>
            public SCellProp(Font defFont, Color defBkCol, Color defFrCol)
            {
                cellFont = (Font)defFont.Clone();
                textCol = defFrCol;
                frmCol = defFrCol;
                bkCol = defBkCol;
                cellFormat = new StringFormat();
                cellFormat.Alignment = StringAlignment.Near;
                cellFormat.LineAlignment = StringAlignment.Near;
            }

            /// <summary>
            /// Copies every field, but the cellData array, font and format are assigned by
            /// reference, so both cells then share those objects. The frame flags and styles are
            /// copied element by element into this cell's own arrays. When the source has no frame
            /// array, this cell's bFrame becomes null too.
            /// </summary>
            public void CopyFrom(SCellProp cellProp)
            {
                cellType = cellProp.cellType;
                iCol = cellProp.iCol;
                iRow = cellProp.iRow;
                iCol2 = cellProp.iCol2;
                iRow2 = cellProp.iRow2;
                cellData = cellProp.cellData;
                cellDec = cellProp.cellDec;
                cellFont = cellProp.cellFont;
                cellFormat = cellProp.cellFormat;
                bkCol = cellProp.bkCol;
                textCol = cellProp.textCol;
                frmCol = cellProp.frmCol;
                if (cellProp.bFrame != null)
                {
                    // The same loop also copies frameStyle, so a source with a non-null bFrame
                    // must also have a four-entry frameStyle.
                    for (int i = 0; i < 4; i++)
                    {
                        bFrame[i] = cellProp.bFrame[i];
                        frameStyle[i] = cellProp.frameStyle[i];
                    }
                }
                else
                {
                    bFrame = cellProp.bFrame;
                }
            }
            /// <summary>
            /// Takes content and look from a clipboard cell but leaves iCol, iRow, iCol2 and iRow2
            /// unchanged, so the paste lands at this cell's own position. The ClipCell getters hand
            /// back clones, so this cell gets its own data, font and frame arrays.
            /// </summary>
            public void CopyFromClip(ClipCell cellProp)
            {
                cellType = cellProp.cType;
                cellData = cellProp.Data;
                cellDec = cellProp.sDec;
                cellFont = cellProp.cFont;
                // A fresh StringFormat starts at Near/Near with default flags. Only the alignment
                // pair comes from the clipboard, and an unmatched enum value leaves the format at
                // top-left.
                cellFormat = new StringFormat();
                // Each AlignEnum value sets both axes. The first word picks LineAlignment
                // (Top=Near, Middle=Center, Bottom=Far) and the second picks Alignment (Left=Near,
                // Center=Center, Right=Far). This is the reverse of the mapping in
                // ClipCell.CopyFromCell.
                switch (cellProp.sFormat)
                {
                    case CellPropDlg.AlignEnum.TopLeft:
                        cellFormat.Alignment = StringAlignment.Near;
                        cellFormat.LineAlignment = StringAlignment.Near;
                        break;
                    case CellPropDlg.AlignEnum.TopCenter:
                        cellFormat.Alignment = StringAlignment.Center;
                        cellFormat.LineAlignment = StringAlignment.Near;
                        break;
                    case CellPropDlg.AlignEnum.TopRight:
                        cellFormat.Alignment = StringAlignment.Far;
                        cellFormat.LineAlignment = StringAlignment.Near;
                        break;
                    case CellPropDlg.AlignEnum.MiddleLeft:
                        cellFormat.Alignment = StringAlignment.Near;
                        cellFormat.LineAlignment = StringAlignment.Center;
                        break;
                    case CellPropDlg.AlignEnum.MiddleCenter:
                        cellFormat.Alignment = StringAlignment.Center;
                        cellFormat.LineAlignment = StringAlignment.Center;
                        break;
                    case CellPropDlg.AlignEnum.MiddleRight:
                        cellFormat.Alignment = StringAlignment.Far;
                        cellFormat.LineAlignment = StringAlignment.Center;
                        break;
                    case CellPropDlg.AlignEnum.BottomLeft:
                        cellFormat.Alignment = StringAlignment.Near;
                        cellFormat.LineAlignment = StringAlignment.Far;
                        break;
                    case CellPropDlg.AlignEnum.BottomCenter:
                        cellFormat.Alignment = StringAlignment.Center;
                        cellFormat.LineAlignment = StringAlignment.Far;
                        break;
                    case CellPropDlg.AlignEnum.BottomRight:
                        cellFormat.Alignment = StringAlignment.Far;
                        cellFormat.LineAlignment = StringAlignment.Far;
                        break;

                }
                bkCol = cellProp.bkCol;
                textCol = cellProp.txtCol;
                frmCol = cellProp.frmCol;
                bFrame = cellProp.bFrame;
                frameStyle = cellProp.fStyle;
            }
            /// <summary>
            /// Point.Y is the row index and Point.X is the column index. The search is linear: it
            /// finds the first row whose index equals Y, then the cell in that row whose iCol
            /// equals X. It returns null when rowArr is null, when no row matches, or when the
            /// matching row has no cells.
            /// </summary>
            public static SCellProp GetCellProp(SRowProp[] rowArr, Point cell)
            {
                if (rowArr == null)
                    return null;

                for (int i = 0; i < rowArr.Length; i++)
                {
                    if (rowArr[i].index == cell.Y)
                    {
                        if (rowArr[i].rowCellsHead == null)
                            return null;
                        
                        for (int j = 0; j < rowArr[i].rowCellsHead.Length; j++)
                        {
                            if (rowArr[i].rowCellsHead[j].iCol == cell.X)
                            {
                                return rowArr[i].rowCellsHead[j];
                            }
                        }
                        // Stops at the first row whose index matches, so a later row with the same
                        // index is never searched.
                        break;
                    }

                }
                return null;
            }
            /// <summary>
            /// Does the same search as GetCellProp but returns array positions, not the cell
            /// itself. The result's X is the row's slot in rowArr and its Y is the cell's slot in
            /// that row. For example, if rowArr[0].index is 5 and that row's rowCellsHead[2].iCol
            /// is 3, then (3,5) gives (0,2). (-1,-1) means not found.
            /// </summary>
            public static Point GetCellInd(SRowProp[] rowArr, Point cell)
            {
                if (rowArr == null)
                    return new Point(-1,-1);

                for (int i = 0; i < rowArr.Length; i++)
                {
                    if (rowArr[i].index == cell.Y)
                    {
                        if (rowArr[i].rowCellsHead == null)
                            return new Point(-1, -1);

                        for (int j = 0; j < rowArr[i].rowCellsHead.Length; j++)
                        {
                            if (rowArr[i].rowCellsHead[j].iCol == cell.X)
                            {
                                return new Point(i,j);
                            }
                        }
                        break;
                    }

                }
                return new Point(-1,-1);
            }

        }
        /// <summary>
        /// Settings for one grid row plus the cells that actually exist in it. A missing cell is
        /// simply absent from rowCellsHead, which is null when the row has none.
        /// </summary>
        class SRowProp
        {
            public Color bkCol = Color.Transparent;
            public int index;
            public int iHeight;
            public SCellProp[] rowCellsHead;

            /// <summary>
            /// Array.Clone is shallow: the new array is separate, but it holds the same SCellProp
            /// objects. Replacing a slot affects only one row, but editing a cell's fields shows
            /// through both rows.
            /// </summary>
            public void CopyFrom(SRowProp rowProp)
            {
                index = rowProp.index;
                bkCol = rowProp.bkCol;
                iHeight = rowProp.iHeight;
                if (rowProp.rowCellsHead != null)
                {
                    rowCellsHead = (SCellProp[])rowProp.rowCellsHead.Clone();
                }
                else
                {
                    rowCellsHead = null;
                }
            }
        }
        //---------------------------------
        [Serializable] private class ClipCell
        {
            private int xOff;
            private int yOff;
            private int cOff;
            private int rOff;
            private int iW;
            private int iH;
            private Color backCol;
            private Color textCol;
            private Color frameCol;
            /// <summary>
            /// Static, so every ClipCell shares these two colours, and each constructor call resets
            /// both to Color.Empty.
            /// </summary>
            private static Color rowC;
            private static Color colC;
            private char[] cString;
            private string cDecoding;
            private byte[] bFrm;
            private DashStyle[] fStl;
            private Font cFnt;
            private CellPropDlg.AlignEnum sFrmt;
            private SCellProp.CellType cTp;

            public int defX { get { return xOff; } set { xOff = value; } }
            public int defY { get { return yOff; } set { yOff = value; } }
            public int comCol { get { return cOff; } set { cOff = value; } }
            public int comRow { get { return rOff; } set { rOff = value; } }
            public int iWidth { get { return iW; } set { iW = value; } }
            public int iHeight { get { return iH; } set { iH = value; } }
            public Color bkCol { get { return backCol; } set { backCol = value; } }
            public Color txtCol { get { return textCol; } set { textCol = value; } }
            public Color frmCol { get { return frameCol; } set { frameCol = value; } }
            public Color rowCol { get { return rowC; } set { rowC = value; } }
            public Color colCol { get { return colC; } set { colC = value; } }
            public char[] Data
            {
                // Null passes through unchanged, and any other value is handed out as a copy so
                // callers cannot change the stored text.
                get  { return cString==null?cString:(char[])cString.Clone(); }
                set
                {
                    if (value != null)
                        cString = (char[])value.Clone();
                    else
                        cString = value;
                     
                }
            }
            public string sDec
            {
                get { return cDecoding == null ? cDecoding : (string)cDecoding.Clone(); }
                set
                {
                    if (value != null)
                        cDecoding = (string)value.Clone();
                    else
                        cDecoding = value;
                }
            }
            /// <summary>
            /// These three properties clone without a null check. cFont must be set before it is
            /// read, because the constructor leaves cFnt null. bFrame and fStyle start as
            /// four-entry arrays.
            /// </summary>
            public byte[] bFrame { get { return (byte[])bFrm.Clone(); } set { bFrm = (byte[])value.Clone(); } }
            public DashStyle[] fStyle { get { return (DashStyle[])fStl.Clone(); } set { fStl = (DashStyle[])value.Clone(); } }
            public Font cFont { get {return (Font)cFnt.Clone(); } set { cFnt = (Font)value.Clone(); } }
            public CellPropDlg.AlignEnum sFormat { get { return sFrmt; } set { sFrmt = value; } }
            public SCellProp.CellType cType { get { return cTp; } set { cTp = value; } }

            /// <summary>
            /// comCol, comRow, iWidth and iHeight start at -1, the offsets start at 0, the type
            /// starts as String and the alignment as TopLeft.
            /// </summary>
            public ClipCell()
            {
                xOff = 0; yOff = 0; cOff = -1; rOff = -1;
                iWidth = -1; iHeight = -1;
                backCol = Color.Empty;
                textCol = Color.Empty; frameCol = Color.Empty;
                rowC = Color.Empty; colC = Color.Empty;
                cString = null;
                cDecoding = null;
                bFrm = new byte[4];
                fStl = new DashStyle[4];
                cFnt = null;
                sFrmt = CellPropDlg.AlignEnum.TopLeft;
                cTp = SCellProp.CellType.String;
            }
            /// <summary>
            /// Fills this clipboard cell from a grid cell, cloning through the property setters. It
            /// does not copy position, span or offsets. The description is assigned straight to the
            /// field rather than through sDec.
            /// </summary>
            public void CopyFromCell(SCellProp cell)
            {
                bkCol = cell.bkCol;
                txtCol =cell.textCol;
                frmCol = cell.frmCol;
                Data = cell.cellData;
                cDecoding = cell.cellDec;
                bFrame = cell.bFrame;
                fStyle = cell.frameStyle;
                cFont = cell.cellFont;
                // LineAlignment picks the row of the nine-way alignment and Alignment picks the
                // column. For example, Center with Far gives MiddleRight. CopyFromClip turns each
                // value back into the same pair. The format flags, and with them the wrap mode,
                // are not copied.
                StringAlignment sh = cell.cellFormat.LineAlignment;
                switch (sh)
            	{
                    case StringAlignment.Near:
                        switch (cell.cellFormat.Alignment)
                        {
                            case StringAlignment.Near:
                                sFormat = CellPropDlg.AlignEnum.TopLeft;
                                break;
                            case StringAlignment.Center:
                                sFormat = CellPropDlg.AlignEnum.TopCenter;
                                break;
                            case StringAlignment.Far:
                                sFormat = CellPropDlg.AlignEnum.TopRight;
                                break;

                        }
                        break;
                    case StringAlignment.Center:
                        switch (cell.cellFormat.Alignment)
                        {
                            case StringAlignment.Near:
                                sFormat = CellPropDlg.AlignEnum.MiddleLeft;
                                break;
                            case StringAlignment.Center:
                                sFormat = CellPropDlg.AlignEnum.MiddleCenter;
                                break;
                            case StringAlignment.Far:
                                sFormat = CellPropDlg.AlignEnum.MiddleRight;
                                break;

                        }
                        break;
                    case StringAlignment.Far:
                        switch (cell.cellFormat.Alignment)
                        {
                            case StringAlignment.Near:
                                sFormat = CellPropDlg.AlignEnum.BottomLeft;
                                break;
                            case StringAlignment.Center:
                                sFormat = CellPropDlg.AlignEnum.BottomCenter;
                                break;
                            case StringAlignment.Far:
                                sFormat = CellPropDlg.AlignEnum.BottomRight;
                                break;

                        }
                        break;

                }
                cType = cell.cellType;
            }
        }
        //-------------------------------------------
        class Sect
        {
            public string sName;
            public int iStPos;
            public int iEdPos;

            /// <summary>
            /// Cloning the name requires the source's sName to be non-null.
            /// </summary>
            public void CopyFrom(Sect sect)
            {
                sName = (string)sect.sName.Clone();
                iStPos = sect.iStPos;
                iEdPos = sect.iEdPos;
            }
        }
        /// <summary>
        /// Dialog that asks for a section name and rejects any name already used by a row or column
        /// section. It builds its controls in code. The text box is added first, so Controls[0] is
        /// the text box that OnOk, GetText and the focus handler read.
        /// </summary>
        class SectNameDlg : System.Windows.Forms.Form
        {
            private readonly Sect[] rowS;
            private readonly Sect[] colS;
            /// <summary>
            /// The name being edited. A section that already has this name does not count as a
            /// clash, so keeping the current name is allowed.
            /// </summary>
            private readonly string defName;
            public SectNameDlg(string defText, Sect[] rowSecs, Sect[] colSecs)
            {
                rowS = rowSecs;
                colS = colSecs;
                defName = defText;
                StartPosition = FormStartPosition.CenterScreen;
                Text = "Enter section name";
                this.Size = new Size(400, 90);
                ShowInTaskbar = false;
                FormBorderStyle = FormBorderStyle.FixedToolWindow;

                System.Windows.Forms.TextBox txtbx = new TextBox();
                txtbx.Location = new Point(5, 10);
                txtbx.Size = new Size(380, 25);
                txtbx.Text = (string)defText.Clone();
                txtbx.KeyDown += new System.Windows.Forms.KeyEventHandler(TxtBx_KeyDown);
                this.Controls.Add(txtbx);
                txtbx.Focus();

                System.Windows.Forms.Button okbutt = new System.Windows.Forms.Button();
                okbutt.Location = new Point(Width - 145, 40);
                okbutt.Size = new Size(60, 20);
                okbutt.Text = "OK";
                okbutt.Click += new System.EventHandler(OnOk);
                this.Controls.Add(okbutt);

                // Whenever the form loses focus, focus is sent back to the text box.
                this.LostFocus += new EventHandler(SectNameDlg_LostFocus);

                System.Windows.Forms.Button cancelbutt = new System.Windows.Forms.Button();
                cancelbutt.Location = new Point(Width - 75, 40);
                cancelbutt.Size = new Size(60, 20);
                cancelbutt.Text = "Cancel";
                cancelbutt.Click += new System.EventHandler(OnCancel);
                this.Controls.Add(cancelbutt);

                // Stays None until OK or Cancel sets it, so closing the window any other way does
                // not report OK.
                DialogResult = DialogResult.None;
                this.SetStyle(ControlStyles.FixedHeight, true);
                this.SetStyle(ControlStyles.FixedWidth, true);
            }

            private void OnCancel(object sender, EventArgs e)
            {
                DialogResult = DialogResult.Cancel;
                this.Close();

            }

            /// <summary>
            /// Enter goes through the same uniqueness check as the OK button, and Escape acts as
            /// Cancel.
            /// </summary>
            private void TxtBx_KeyDown(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Return)
                {
                    OnOk(sender, new EventArgs());
                }
                else if (e.KeyCode == Keys.Escape)
                    OnCancel(sender, new EventArgs());
            }

            private void SectNameDlg_LostFocus(object sender, EventArgs e)
            {
                this.Controls[0].Focus();
            }
            /// <summary>
            /// Checks the row sections first, then the column sections. It rejects the text if it
            /// matches any section whose name differs from defName. For example, with sections
            /// Header and Body and defName Body, entering Body is accepted but Header is refused. A
            /// refused name keeps the dialog open. Empty text is not refused.
            /// </summary>
            private void OnOk(object sender, EventArgs e)
            {
                if (rowS != null)
                {
                    for (int i = 0; i < rowS.Length; i++)
                    {
                        if (rowS[i].sName == this.Controls[0].Text && rowS[i].sName != defName)
                        {
                            MessageBox.Show("Section name must be unique.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                }
                if (colS != null)
                {
                    for (int i = 0; i < colS.Length; i++)
                    {
                        if (colS[i].sName == this.Controls[0].Text && colS[i].sName != defName)
                        {
                            MessageBox.Show("Section name must be unique.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                }
                DialogResult = DialogResult.OK;
                this.Close();
            }
            /// <summary>
            /// Returns the text box's current text. It is only checked for uniqueness once the
            /// result is OK.
            /// </summary>
            public string GetText()
            {
                return this.Controls[0].Text;
            }
        }
        /// <summary>
        /// Dialog that asks for one integer, with type shown in the title. Like SectNameDlg, it
        /// relies on the text box being Controls[0].
        /// </summary>
        class SizeDlg : System.Windows.Forms.Form
        {
            public SizeDlg(string type, int defSize)
            {
                StartPosition = FormStartPosition.CenterScreen;
                Text = "Enter new " + type;
                this.Size = new Size(150, 90);
                ShowInTaskbar = false;
                FormBorderStyle = FormBorderStyle.FixedToolWindow;

                System.Windows.Forms.TextBox txtbx = new TextBox();
                txtbx.Location = new Point(5, 10);
                // A default of 0 leaves the box empty rather than showing 0.
                if (defSize != 0)
                {
                    txtbx.Text = defSize.ToString();
                }
                txtbx.Size = new Size(130, 25);
                txtbx.KeyDown += new System.Windows.Forms.KeyEventHandler(TxtBx_KeyDown);
                this.Controls.Add(txtbx);
                txtbx.Focus();

                System.Windows.Forms.Button okbutt = new System.Windows.Forms.Button();
                okbutt.Location = new Point(Width - 145, 40);
                okbutt.Size = new Size(60, 20);
                okbutt.Text = "OK";
                okbutt.Click += new System.EventHandler(OnOk);
                this.Controls.Add(okbutt);

                this.LostFocus += new EventHandler(SectNameDlg_LostFocus);

                System.Windows.Forms.Button cancelbutt = new System.Windows.Forms.Button();
                cancelbutt.Location = new Point(Width - 75, 40);
                cancelbutt.Size = new Size(60, 20);
                cancelbutt.Text = "Cancel";
                cancelbutt.Click += new System.EventHandler(OnCancel);
                this.Controls.Add(cancelbutt);

                DialogResult = DialogResult.None;
                this.SetStyle(ControlStyles.FixedHeight, true);
                this.SetStyle(ControlStyles.FixedWidth, true);
            }

            private void OnCancel(object sender, EventArgs e)
            {
                DialogResult = DialogResult.Cancel;
                this.Close();

            }

            private void TxtBx_KeyDown(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Return)
                {
                    OnOk(sender, new EventArgs());
                }
                else if (e.KeyCode == Keys.Escape)
                    OnCancel(sender, new EventArgs());
            }

            private void SectNameDlg_LostFocus(object sender, EventArgs e)
            {
                this.Controls[0].Focus();
            }
            /// <summary>
            /// Accepts only text that int.Parse can read. Empty text, non-digits or an out-of-range
            /// number show an error and keep the dialog open. Negative numbers are accepted.
            /// </summary>
            private void OnOk(object sender, EventArgs e)
            {
                try
                {
                    int.Parse(this.Controls[0].Text);
                }
                catch
                {
                    MessageBox.Show("Wrong data!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                DialogResult = DialogResult.OK;
                this.Close();
            }
            /// <summary>
            /// Parses the text again. This cannot fail only if the dialog closed with OK, so
            /// callers should check DialogResult first.
            /// </summary>
            public int GetValue()
            {
                return int.Parse(this.Controls[0].Text);
            }
        }
        //-------------------------------------------
        // Cells properties dialog
        partial class CellPropDlg : System.Windows.Forms.Form
        {
            /// <summary>
            /// Form buttons and colour-picker buttons. They are readonly, so they are created once
            /// and kept for the life of the dialog.
            /// </summary>
            private readonly System.Windows.Forms.Button OKbut;
            private readonly System.Windows.Forms.Button CANCbut;
            private readonly System.Windows.Forms.Button FIXbut;
            private readonly System.Windows.Forms.Button BKcol;
            private readonly System.Windows.Forms.Button FNcol;
            private readonly System.Windows.Forms.Button CLRbut;
            private readonly System.Windows.Forms.Button OUTFbut;
            private readonly System.Windows.Forms.Button INFbut;
            private readonly System.Windows.Forms.Button FRcol;

            /// <summary>
            /// Nine alignment buttons, one for each AlignEnum value that CopyFromClip and
            /// CopyFromCell map.
            /// </summary>
            private readonly System.Windows.Forms.Button TLbut, TCbut, TRbut, MLbut, MCbut, MRbut, BLbut, BCbut, BRbut;
            /// <summary>
            /// The alignment chosen in the dialog, in the same nine-way form that ClipCell stores.
            /// </summary>
            public AlignEnum cellAlign;

            public readonly ComboBox cellTypeCombo;
            public readonly ComboBox textWrapCombo;
            public readonly TextBox cellText;
            public readonly TextBox decodeText;
            public TextBox fontText;
            public readonly TextBox fontSizeText;
            public readonly ListBox fontList;
            public ListBox fontSizeList;
            private readonly Label testText;
            private readonly Label decLabel;
            private readonly Label frmLabel;
            private readonly Label ftypeLabel;
            public readonly CheckBox boldF;
            public readonly CheckBox italF;
            public readonly CheckBox underF;
            public readonly CheckBox strikeF;
            /// <summary>
            /// The frame dash style that is currently chosen.
            /// </summary>
            private DashStyle curFStyle;
            private bool bFix;
            private bool bOk;
            private SelectionMode selMode;
            private ColorDialog newCol;
            /// <summary>
            /// The designer that owns this dialog.
            /// </summary>
            private readonly ReportDesigner parReport;
        }
        #endregion
        #endregion
        #region Methods
        #region Internal Structure Processing
        /// <summary>
        /// Writes the whole layout into outMaket. The designer's default sizes, offsets, font and
        /// colours come first, followed by the row and column sections, column settings, and rows
        /// with their cells. Fonts are stored as family name, size and four style flags, and
        /// colours as ARGB integers. Each output array has the same order and length as the
        /// designer array it comes from. A null designer array leaves the matching Maket array
        /// untouched.
        /// </summary>
        public void SaveTable(Maket outMaket)
        {
            outMaket.RHW = defRowHeaderWidth;
            outMaket.RH = defRowHeight;
            outMaket.CHH = defColHeaderHeight;
            outMaket.CW = defColWidth;
            outMaket.XOff = defXOffset;
            outMaket.YOff = defYOffset;
            outMaket.FF = defFont.FontFamily.Name;
            outMaket.FS = defFont.Size;
            outMaket.FBld = defFont.Bold;
            outMaket.FItl = defFont.Italic;
            outMaket.FUnd = defFont.Underline;
            outMaket.FStr = defFont.Strikeout;
            outMaket.FC = defFrCol.ToArgb();
            outMaket.BC = defBkCol.ToArgb();
            if (RowSect != null)
            {
                outMaket.RowSecs = new Maket.SectProp[RowSect.Length];
                for (int i = 0; i < RowSect.Length; i++)
                {
                    outMaket.RowSecs[i] = new Maket.SectProp();
                    outMaket.RowSecs[i].name = RowSect[i].sName;
                    outMaket.RowSecs[i].iS = RowSect[i].iStPos;
                    outMaket.RowSecs[i].iE = RowSect[i].iEdPos;

                }
            }
            if (ColSect != null)
            {
                outMaket.ColSecs = new Maket.SectProp[ColSect.Length];
                for (int i = 0; i < ColSect.Length; i++)
                {
                    outMaket.ColSecs[i] = new Maket.SectProp();
                    outMaket.ColSecs[i].name = ColSect[i].sName;
                    outMaket.ColSecs[i].iS = ColSect[i].iStPos;
                    outMaket.ColSecs[i].iE = ColSect[i].iEdPos;
                }
            }
            if (pColHead != null)
            {
                outMaket.Cols = new Maket.ColProp[pColHead.Length];
                for (int i = 0; i < pColHead.Length; i++)
                {
                    outMaket.Cols[i] = new Maket.ColProp();
                    outMaket.Cols[i].i = pColHead[i].index;
                    outMaket.Cols[i].w = pColHead[i].iWidth;
                    outMaket.Cols[i].c = pColHead[i].bkCol.ToArgb();
                }
            }
            if (pRowHead != null)
                {
                outMaket.Rows = new Maket.RowProp[pRowHead.Length];
                for (int i = 0; i < pRowHead.Length; i++)
                {
                    outMaket.Rows[i] = new Maket.RowProp();
                    outMaket.Rows[i].i = pRowHead[i].index;
                    outMaket.Rows[i].h = pRowHead[i].iHeight;
                    outMaket.Rows[i].c = pRowHead[i].bkCol.ToArgb();

                    if (pRowHead[i].rowCellsHead != null)
                    {
                        outMaket.Rows[i].Cells = new Maket.CellProp[pRowHead[i].rowCellsHead.Length];

                        SCellProp[] curCells = pRowHead[i].rowCellsHead;

                        for (int j = 0; j < curCells.Length; j++)
                        {
                            outMaket.Rows[i].Cells[j] = new Maket.CellProp();
                            // The type string is built by appending. A combined Expression cell
                            // becomes Combined|Expression, and a plain Pattern cell becomes
                            // Pattern.
                            if ((pRowHead[i].rowCellsHead[j].cellType & SCellProp.CellType.Combined) == SCellProp.CellType.Combined)
                            {
                                outMaket.Rows[i].Cells[j].type += "Combined|";
                            }
                            outMaket.Rows[i].Cells[j].i = curCells[j].iCol;
                            // Both values depend on iCol2. For example, iCol2=4 with iRow2=7 gives
                            // XC=4 and YC=7, while iCol2=-1 gives 0 and 0.
                            outMaket.Rows[i].Cells[j].XC = curCells[j].iCol2 > 0 ? curCells[j].iCol2 : 0;
                            outMaket.Rows[i].Cells[j].YC = curCells[j].iCol2 > 0 ? curCells[j].iRow2 : 0;
                            outMaket.Rows[i].Cells[j].type += (curCells[j].cellType & SCellProp.NotCombiMask).ToString();
                            outMaket.Rows[i].Cells[j].CellDS = new string[4];
                            for (int k = 0; k < 4; k++)
                            {
                                // Each side's dash style is stored by its enum name, for example
                                // Dash.
                                outMaket.Rows[i].Cells[j].CellDS[k] = curCells[j].frameStyle[k].ToString();
                            }
                            outMaket.Rows[i].Cells[j].CellFrame = (byte[])curCells[j].bFrame.Clone();
                            outMaket.Rows[i].Cells[j].CellData = new string(curCells[j].cellData);
                            outMaket.Rows[i].Cells[j].CellDec = curCells[j].cellDec;
                            outMaket.Rows[i].Cells[j].BC = curCells[j].bkCol.ToArgb();
                            outMaket.Rows[i].Cells[j].TC = curCells[j].textCol.ToArgb();
                            outMaket.Rows[i].Cells[j].FC = curCells[j].frmCol.ToArgb();
                            outMaket.Rows[i].Cells[j].FF = curCells[j].cellFont.FontFamily.Name;
                            outMaket.Rows[i].Cells[j].FS = curCells[j].cellFont.Size;
                            outMaket.Rows[i].Cells[j].FBld = curCells[j].cellFont.Bold;
                            outMaket.Rows[i].Cells[j].FItl = curCells[j].cellFont.Italic;
                            outMaket.Rows[i].Cells[j].FUnd = curCells[j].cellFont.Underline;
                            outMaket.Rows[i].Cells[j].FStr = curCells[j].cellFont.Strikeout;
                            outMaket.Rows[i].Cells[j].HA = curCells[j].cellFormat.Alignment.ToString();
                            outMaket.Rows[i].Cells[j].VA = curCells[j].cellFormat.LineAlignment.ToString();
                            // These are exact matches. NoWrap|NoClip is saved as NoWrap, NoWrap
                            // alone as Cut, and any other set of flags, including none, as Wrap.
                            if (curCells[j].cellFormat.FormatFlags == (StringFormatFlags.NoWrap | StringFormatFlags.NoClip))
                            {
                                outMaket.Rows[i].Cells[j].MD = "NoWrap";
                            }
                            else if (curCells[j].cellFormat.FormatFlags == StringFormatFlags.NoWrap)
                            {
                                outMaket.Rows[i].Cells[j].MD = "Cut";
                            }
                            else
                            {
                                outMaket.Rows[i].Cells[j].MD = "Wrap";
                            }
                        }
                    }
                }
            }
            // saveState is set before the event is raised, so further saves send no notice while
            // it stays true. The event carries this control's window handle and NOTIFY_SAVECHANGE.
            if (Notification != null && !saveState)
            {
                saveState = true;
                NotifEventArgs args = new NotifEventArgs();
                args.hWnd = Handle;
                args.sCode = NOTIFY_SAVECHANGE;
                Notification(this, args);
            }
        }
        #endregion
        #region SCREEN PAINT
        #region Main PAINT
        /// <summary>
        /// Both bitmaps are created on the first call at the current client size. Unless clear is
        /// true, the headers and sections are redrawn into both bitmaps within the clip. The first
        /// bitmap is then copied to the screen, and the selection and scroll bars are drawn last so
        /// the image does not cover them. With clear true, the cached image is reused as it is.
        /// </summary>
        private void DrawFullScreen(Graphics workG, Region clip, bool clear)
        {
            if (screenImg == null)
            {
                screenImg = new Bitmap(ClientRectangle.Width, ClientRectangle.Height);
                screenInv = new Bitmap(ClientRectangle.Width, ClientRectangle.Height);
            }
            // An empty clip means there is nothing to repaint, so all drawing is skipped.
            if (clip != null && clip.IsEmpty(workG))
                return;
             if (!clear)
             {
                // Each bitmap gets the same clip, so only the invalidated area is redrawn. The
                // second bitmap is drawn with the flag set to true.
                Graphics gr1 = Graphics.FromImage(screenImg);
                Graphics gr2 = Graphics.FromImage(screenInv);
                gr1.SetClip(clip, CombineMode.Replace);
                gr2.SetClip(clip, CombineMode.Replace);
                DrawColumnHeaders(gr1, iStCol, false);
                DrawColumnHeaders(gr2, iStCol, true);
                DrawRowHeaders(gr1, iStRow, false);
                DrawRowHeaders(gr2, iStRow, true);
                ShowSections(gr1, false);
                ShowSections(gr2, true);
                // The Graphics objects for the bitmaps are disposed here because they are created
                // anew on every redraw.
                gr2.Dispose();
                gr1.Dispose();
                
            }
            if (clip != null)
                workG.SetClip(clip, CombineMode.Replace);

            workG.DrawImage(screenImg, 0, 0);
            UpdateSelection(workG);
            ShowScrolls(workG);
        }
        /// <summary>
        /// Both branches make the same call with the paint clip and clear set to false, so every
        /// paint redraws the headers and sections inside the invalidated area. base.OnPaint runs
        /// after the custom drawing.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (screenImg == null)
                DrawFullScreen(e.Graphics, e.Graphics.Clip, false);
            else
                DrawFullScreen(e.Graphics, e.Graphics.Clip, false);
            base.OnPaint (e);
        }
        #endregion
        #endregion
        #endregion
        #region UI Interaction
        /// <summary>
        /// Sets the control's base properties inside SuspendLayout and ResumeLayout(false), so
        /// layout runs once afterwards instead of after each assignment. The control reports itself
        /// as a table for accessibility and accepts drag and drop.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            //
            // ReportDesigner
            //
            AccessibleRole = AccessibleRole.Table;
            AllowDrop = true;
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            BackColor = Color.White;
            Name = "ReportDesigner";
            Size = new System.Drawing.Size(156, 115);
            ResumeLayout(false);
        }
        #endregion
    }
}
