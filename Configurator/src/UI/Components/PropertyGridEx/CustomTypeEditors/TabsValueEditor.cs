using System;
using System.ComponentModel;
using System.Drawing.Design;
using Configurator.Configuration.Components.DesignEditor;
using Configurator.Configuration.Design;

namespace Configurator.UI.Components.PropertyGridEx.CustomTypeEditors
{
    /// <summary>
    /// Edits the pages of a tab control in their own window, which changes the collection in
    /// place.
    /// </summary>
    public class TabsValueEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var tabs = value as DesignElementCollection;
            if (tabs == null)
                return value;
            using (var form = new TabsPropertiesForm(tabs))
                form.ShowDialog();
            return value;
        }
    }
}
