/*
 * Edits an integer ARGB colour through a modal colour dialog that opens fully expanded.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Configurator.UI.Components.PropertyGridEx.CustomTypeEditors
{
    /// <summary>
    /// Picks an ARGB colour number in the colour dialog.
    /// </summary>
    public class ColorEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            using (var dialog = new ColorDialog { FullOpen = true })
            {
                // A value that isn't an int leaves the dialog at its default colour.
                if (value is int)
                    dialog.Color = Color.FromArgb((int)value);
                // Cancel returns the old value; OK returns the picked colour as an ARGB int.
                return dialog.ShowDialog() == DialogResult.OK ? dialog.Color.ToArgb() : value;
            }
        }
    }
}
