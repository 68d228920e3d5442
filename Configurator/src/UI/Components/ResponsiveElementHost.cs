/*
 * Element host that, whenever its Enabled state changes, passes the new state to its first native
 * child window, so the hosted content's window is enabled or disabled together with the host.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows;

namespace Configurator.UI.Components
{
    public class ResponsiveElementHost : System.Windows.Forms.Integration.ElementHost
    {
        protected override void OnEnabledChanged(EventArgs e)
        {
            // The child is updated before the base raises EnabledChanged, so handlers of that
            // event run after the child window already has the new state.
            SynchChildEnableState();
            base.OnEnabledChanged(e);
        }

        [DllImport("user32.dll")]
        static extern IntPtr GetWindow(IntPtr hWnd, uint uCmd);
        const uint GW_CHILD = 5;

        void SynchChildEnableState()
        {
            // GW_CHILD gives the child at the top of the Z order; when the host has no child
            // window the call returns zero and nothing is changed.
            IntPtr childToEnableDisable = GetWindow(this.Handle, GW_CHILD);
            if (childToEnableDisable != IntPtr.Zero)
            {
                EnableWindow(childToEnableDisable, this.Enabled);
            }
        }
        [DllImport("user32.dll")]
        static extern bool EnableWindow(IntPtr hWnd, bool bEnable);
    }
}
