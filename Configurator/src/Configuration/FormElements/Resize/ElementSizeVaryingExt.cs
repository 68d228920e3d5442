/*
 * Extension methods that size a ComboBox through a window message and size a DateTimePicker by
 * picking a font size from a target height.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using Configurator.Configuration.Exceptions;
using Configurator.UI;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;
using System.Windows.Forms;

namespace Configurator.Configuration.FormElements.Resize
{
    internal static class ElementSizeVaryingExt
    {
        [DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        public static void AdjustComboBoxHeight(this ComboBox control, int height)
        {
            height -= 6; // magic value
            // Heights of 6 or less are ignored; a requested 26 sends 20, and nothing is sent when
            // that reduced value already equals the control's height.
            if (height <= 0) return;
            if (height == control.Height)
                return;
            SendMessage(control.Handle, 0x153, -1, height);
            control.Refresh();
        }

        private const float MIN_DTP_HEIGHT = 8;
        private const float MSSANSSERIF_EM_TO_PX = 0.66666666667f;

        public static void HeightByFont(this DateTimePicker ctrl, int height)
        {
            if (height <= MIN_DTP_HEIGHT)
                return;
            if (height == ctrl.Height)
                return;
            // Each pixel above the minimum of 8 becomes two-thirds of a point, so a height of 20
            // gives an 8-point font; heights of 8 or less, or equal to the current height, change
            // nothing.
            float em = (height - MIN_DTP_HEIGHT) * MSSANSSERIF_EM_TO_PX;

            ctrl.Font = new Font("Microsoft Sans Serif", em);
        }
    }
}
