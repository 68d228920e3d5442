// Stand-in for the outside controls library: a tool strip and a menu strip that act on the click which activates their window.
using System;
using System.Windows.Forms;

namespace SolvoRia.Controls
{
    internal static class ClickThroughMessage
    {
        private const int WM_MOUSEACTIVATE = 0x21;
        private static readonly IntPtr MA_ACTIVATE = new IntPtr(1);
        private static readonly IntPtr MA_ACTIVATEANDEAT = new IntPtr(2);

        /// <summary>
        /// Turns "activate and discard the click" into "activate and pass the click on".
        /// </summary>
        public static void Apply(ref Message m)
        {
            if (m.Msg == WM_MOUSEACTIVATE && m.Result == MA_ACTIVATEANDEAT)
                m.Result = MA_ACTIVATE;
        }
    }

    public class ToolStripEx : ToolStrip
    {
        /// <summary>
        /// Gets or sets whether a click on the strip of an inactive window also clicks the item.
        /// </summary>
        public bool ClickThrough { get; set; }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (ClickThrough)
                ClickThroughMessage.Apply(ref m);
        }
    }

    public class MenuStripEx : MenuStrip
    {
        /// <summary>
        /// Gets or sets whether a click on the menu of an inactive window also opens the item.
        /// </summary>
        public bool ClickThrough { get; set; }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (ClickThrough)
                ClickThroughMessage.Apply(ref m);
        }
    }
}
