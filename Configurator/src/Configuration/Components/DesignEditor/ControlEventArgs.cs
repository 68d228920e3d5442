/*
 * Carries a Windows Forms control as event data; the control can be reassigned after construction.
 */
using System;
using System.Windows.Forms;


namespace Configurator.Configuration.Components.DesignEditor
{
    public class ControlEventArgs : EventArgs
    {
        public ControlEventArgs(Control control)
        {
            Control = control;
        }

        public Control Control { get; set; }
    }
}
