/*
 * Lets the user choose a TrueType or OpenType font file in a modal open-file dialog and stores its
 * full path.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Configurator.UI.Components.PropertyGridEx.CustomTypeEditors
{
    /// <summary>
    /// Picks a font file; the value is its path.
    /// </summary>
    public class FontEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The filter label comes from Program.Language. Cancelling keeps the old value, and
            // RestoreDirectory restores the working directory after the dialog.
            using (var dialog = new OpenFileDialog { Filter = Program.Language["PF_FontFiles"] + "|*.ttf;*.otf", RestoreDirectory = true })
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : value;
        }
    }
}
