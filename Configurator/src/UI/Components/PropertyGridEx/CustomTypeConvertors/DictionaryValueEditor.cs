/*
 * Opens the dictionary editor modally over the current configuration's two main dictionaries and
 * turns the picked key into a dictionary View. With no configuration open, a cancelled dialog or
 * an empty key, the property keeps its old value.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Configurator.Configuration;
using Configurator.UI.Forms;
using View = Configurator.Configuration.View;

namespace Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors
{
    /// <summary>
    /// Picks a key of the main dictionary in the dictionary editor; the value becomes a
    /// dictionary View of that key.
    /// </summary>
    public class DictionaryValueEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            ConfigurationDocument document = ConfigurationDocument.Current;
            if (document == null)
                return value;
            using (var editor = new DictionaryEditorForm(document.MainDictionaryRU, document.MainDictionaryENG, string.Empty))
            {
                editor.CloseOnDoubleClick = true;
                // Code is read while the form is still inside the using block, before it is
                // disposed.
                if (editor.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(editor.Code))
                    return new View(ViewType.Dictionary, editor.Code);
            }
            return value;
        }
    }
}
