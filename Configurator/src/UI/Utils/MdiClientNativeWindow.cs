/*
 * Subclasses the window handle of a given control. One message id is swallowed and every other
 * message goes to normal processing. The handle is released when the control's handle is
 * destroyed.
 */
using System;
using System.Windows.Forms;

namespace Configurator.UI.Utils
{
    /// <summary>
    /// Перехватывает сообщения MdiClient
    /// </summary>
    class MdiClientNativeWindow : NativeWindow
    {
        private Control parent;        

        public MdiClientNativeWindow(Control control)
        {
            this.parent = control;
            control.HandleDestroyed += this.OnHandleDestroyed;

            // Reading control.Handle creates the handle if it does not exist yet, so the hook is
            // attached immediately.
            AssignHandle(control.Handle);
        }

        private void OnHandleDestroyed(object sender, EventArgs e)
        {
            ReleaseHandle();
        }

        protected override void WndProc(ref Message m)
        {
            // This message id returns without calling base.WndProc, so the control never processes
            // it.
            const Int32 WM_IGNORED = 0x003F;

            if (m.Msg == WM_IGNORED)
            {
                return;
            }

            base.WndProc(ref m);
        }
    }
}
