using System;
using System.Windows.Forms;

namespace Configurator.Configuration.Components.DesignEditor
{
    /// <summary>
    /// Carries the control the dragged selection is over and the cursor to show there; a handler may change the cursor.
    /// </summary>
    public class ControlsTrackingEventArgs : EventArgs
    {
        public ControlsTrackingEventArgs(Control control, Cursor cursor)
        {
            Control = control;
            Cursor = cursor;
        }

        public Control Control { get; private set; }

        public Cursor Cursor { get; set; }
    }
}
