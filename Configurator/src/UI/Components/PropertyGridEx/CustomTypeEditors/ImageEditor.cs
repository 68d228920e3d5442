/*
 * Lets the user pick a PNG, JPEG or BMP file in a modal dialog and stores its image as a new
 * Bitmap.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Configurator.UI.Components.PropertyGridEx.CustomTypeEditors
{
    /// <summary>
    /// Loads an image from a file.
    /// </summary>
    public class ImageEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            using (var dialog = new OpenFileDialog { RestoreDirectory = true })
            {
                // The filter has four entries, first all supported formats and then each format
                // alone, with labels taken from Program.Language.
                dialog.Filter = string.Format("{0}|*.png;*.jpg;*.bmp|{1}|*.png|{2}|*.jpg|{3}|*.bmp",
                    Program.Language["IIF_AllSupportedFormats"],
                    Program.Language["IIF_PNGFiles"],
                    Program.Language["IIF_JPEGFiles"],
                    Program.Language["IIF_BMPFiles"]);
                // Cancelling keeps the current image. A file that Image.FromFile can't read makes
                // it throw, and nothing here catches that.
                if (dialog.ShowDialog() != DialogResult.OK)
                    return value;
                // The copy keeps the file free once the dialog is closed.
                using (Image image = Image.FromFile(dialog.FileName))
                    return new Bitmap(image);
            }
        }
    }
}
