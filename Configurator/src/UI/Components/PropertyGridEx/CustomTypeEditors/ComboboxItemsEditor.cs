/*
 * Opens ComboboxItemsEditorForm on the current combo box items and stores the items the form ends
 * with as a new list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using Configurator.Configuration.FormElements;
using Configurator.UI.Forms;

namespace Configurator.UI.Components.PropertyGridEx.CustomTypeEditors
{
    /// <summary>
    /// Edits the items of a combo box in their own window (WPF).
    /// </summary>
    public class ComboboxItemsEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var editor = new ComboboxItemsEditorForm(value as IEnumerable<ComboboxItem>);
            // Items are read after the modal window closes, whatever its result; ToList hands the
            // grid a new List.
            editor.ShowDialog();
            return editor.Items.ToList();
        }
    }
}
