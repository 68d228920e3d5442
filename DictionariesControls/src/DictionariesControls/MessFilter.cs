/*
 * Watches the application's message loop for messages addressed to one window handle and never
 * consumes any of them. A left-button press on that window raises LButtonDown, with the click
 * position decoded from lParam. Each erase-background or paint message fills the window's top-left
 * 300 by 17 pixel strip with a random color, drawn through a device context taken with GetDC. The
 * filter sees messages only once it is added with Application.AddMessageFilter.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DictionariesControls
{
    class MessFilter : IMessageFilter
    {
        /// <summary>
        /// Messages whose HWnd differs from this handle pass through untouched.
        /// </summary>
        private IntPtr _handle;
        private Random _clr;

        const int WM_ERASEBKGND = 0x0014;
        const int WM_PAINT = 0x000F;
        const int WM_LBUTTONDOWN = 0x0201; // Capture mouse

        [DllImport("user32.dll")]
        static extern IntPtr GetDC(IntPtr handle); 

        [DllImport("user32.dll")]
        static extern int ReleaseDC(IntPtr handle, IntPtr hdc);

        public MessFilter(IntPtr handle)
        {
            _handle = handle;
            _clr = new Random();
        }

        /// <summary>
        /// Handlers receive a MouseEventArgs with the left button, one click and the x and y taken
        /// from lParam.
        /// </summary>
        public event EventHandler LButtonDown;

        protected virtual void OnLButtonDown(MouseEventArgs e) {
            if (LButtonDown != null) {
                LButtonDown(this, e);
            }
        }

        public bool PreFilterMessage(ref Message m)
        {
            if (m.HWnd == _handle)
            {
                if (m.Msg == WM_LBUTTONDOWN)
                {
                    // The low word holds x and the high word y, so lParam 0x00280064 gives e.X 100
                    // and e.Y 40.
                    int lParam = (int)m.LParam;
                    int y = lParam >> 16;
                    int x = lParam & 0xFFFF;
                    MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
                    OnLButtonDown(e);
                }
                if (m.Msg == WM_ERASEBKGND)
                {
                    // The device context from GetDC is released only after the Graphics built on
                    // it has been disposed, which is the order kept here.
                    IntPtr hdc = GetDC(_handle);
                    using (Graphics g = Graphics.FromHdc(hdc))
                    {
                        // Next() never returns a negative number, so the top byte, used as alpha,
                        // is at most 127 and the fill can be partly transparent.
                        Color randomColor = Color.FromArgb(_clr.Next());
                        using (SolidBrush brush = new SolidBrush(randomColor))
                        {
                            g.FillRectangle(brush, new Rectangle(0, 0, 300, 17));
                        }
                    }
                    ReleaseDC(_handle, hdc);
                }
                // Paint repeats the erase fill, so the strip gets a new color on both messages.
                if (m.Msg == WM_PAINT)
                {
                    IntPtr hdc = GetDC(_handle);
                    using (Graphics g = Graphics.FromHdc(hdc))
                    {
                        Color randomColor = Color.FromArgb(_clr.Next());
                        using (SolidBrush brush = new SolidBrush(randomColor))
                        {
                            g.FillRectangle(brush, new Rectangle(0, 0, 300, 17));
                        }
                    }
                    ReleaseDC(_handle, hdc);
                }
            }
            return false; // don't filter, other filters might interpret the message differently
        }
    }
}
