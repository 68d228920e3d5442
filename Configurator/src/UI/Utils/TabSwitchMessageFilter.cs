/*
 * Message filter for Ctrl+Tab window switching. A matching key-down with only Control held enters
 * switch mode and raises NextTab. The matching key-up ends switch mode and raises TabSwitchEnd,
 * but only while switch mode is on. Both messages are consumed. All other messages pass through.
 */
using System;
using System.Windows.Forms;

namespace Configurator.UI.Utils
{
    /// <summary>
    /// Фильтр сообщений для перехвата переключения окон нажатиями Ctrl+Tab и Ctrl+Shift+Tab
    /// </summary>
    internal class TabSwitchMessageFilter : IMessageFilter
    {
        public event EventHandler NextTab;
        public event EventHandler TabSwitchEnd;

        /// <summary>
        /// True from the first NextTab until the ending key-up; exposed read-only through
        /// Switching.
        /// </summary>
        private Boolean m_bSwitchMode;

        public Boolean Switching
        {
            get { return m_bSwitchMode; }
        }

        public Boolean PreFilterMessage(ref Message m)
        {
            if (m.Msg == 257)
            {
                // Only the low 16 bits of WParam are compared. Outside switch mode this key-up is
                // not consumed and reaches the focused control.
                if (((Int32)m.WParam & 0xFFFF) == 17)
                {
                    if (m_bSwitchMode)
                    {
                        m_bSwitchMode = false;

                        if (TabSwitchEnd != null)
                        {
                            TabSwitchEnd(this, EventArgs.Empty);
                        }

                        return true;
                    }
                }
            }
            else if (m.Msg == 256)
            {
                if (((Int32)m.WParam & 0xFFFF) == 9)
                {
                    // Exact equality means Control alone; if another modifier is also held, the
                    // message passes through unchanged.
                    if (Control.ModifierKeys == Keys.Control)
                    {
                        m_bSwitchMode = true;

                        if (NextTab != null)
                        {
                            NextTab(this, EventArgs.Empty);
                        }

                        // Returning true removes the message from dispatch, so the focused control
                        // never sees this key press.
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
