using System.Drawing;
using System.Windows.Forms;

namespace Configurator.UI.Components.PropertyGridEx
{
    /// <summary>
    /// A tooltip for input messages that knows whether it is showing and whose showing time can
    /// start again.
    /// </summary>
    public class InfoToolTip : ToolTip
    {
        private readonly Timer m_timer = new Timer();
        private IWin32Window m_window;

        public InfoToolTip()
        {
            m_timer.Tick += delegate { Hide(); };
        }

        /// <summary>
        /// Whether the tooltip is showing.
        /// </summary>
        public bool IsActive { get; private set; }

        /// <summary>
        /// Shows the text at the point of the window for duration milliseconds.
        /// </summary>
        public new void Show(string text, IWin32Window window, Point point, int duration)
        {
            m_window = window;
            base.Show(text, window, point);
            IsActive = true;
            m_timer.Interval = duration;
            ResetTimer();
        }

        /// <summary>
        /// Starts the showing time again.
        /// </summary>
        public void ResetTimer()
        {
            m_timer.Stop();
            m_timer.Start();
        }

        public void Hide()
        {
            m_timer.Stop();
            IsActive = false;
            if (m_window != null)
                Hide(m_window);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
