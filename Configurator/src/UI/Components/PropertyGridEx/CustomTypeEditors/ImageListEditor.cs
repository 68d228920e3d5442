using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Configurator.UI.Forms;
using Configurator.Utils.Icons;

namespace Configurator.UI.Components.PropertyGridEx.CustomTypeEditors
{
    /// <summary>
    /// Edits the icons of an image list in the images collection editor.
    /// </summary>
    public class ImageListEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            using (var editor = new ImagesCollectionEditor { Icons = value as ConfigurationIconWrapperCollection })
            {
                if (editor.ShowDialog() != DialogResult.OK)
                    return value;
                // The editor changes the collection in place, so it is stored here: the grid
                // stores only another object.
                if (context != null && context.PropertyDescriptor != null)
                    context.PropertyDescriptor.SetValue(context.Instance, editor.Icons);
                return editor.Icons;
            }
        }
    }
}
