/*
 * Menu item that keeps a line number, settable after construction, and draws it as text on the
 * right-hand side after the normal item painting, so the number appears on top of the standard
 * menu rendering.
 */
using System.Windows.Forms;
using System.Drawing;


namespace Configurator.UI.Components
{
    /// <summary>
    /// Provides a menu item for a bookmark that shows its line number
    /// </summary>
    class BookmarkMenuItem : ToolStripMenuItem
    {
        int m_LineNumber;

        public BookmarkMenuItem(string text, int lineNumber)
            : base(text)
        {
            m_LineNumber = lineNumber;
        }

        public int LineNumber
        {
            get { return m_LineNumber; }
            set { m_LineNumber = value; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            StringFormat f = new StringFormat();
            f.Alignment = StringAlignment.Near;
            f.LineAlignment = StringAlignment.Center;
            f.FormatFlags |= StringFormatFlags.NoWrap;

            // The number is drawn into the last 40 pixels of the clip rectangle, left-aligned and
            // vertically centred without wrapping; a clip 200 pixels wide gives a box from x=160
            // to x=200.
            e.Graphics.DrawString(m_LineNumber.ToString(), this.Font,
            new SolidBrush(SystemColors.MenuText),
            new Rectangle(e.ClipRectangle.Right - 40, 0, 40, e.ClipRectangle.Height),
            f);

        }
    }
}
