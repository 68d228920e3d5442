using System;
using System.ComponentModel;
using System.Drawing.Design;
using Configurator.Configuration.Components.DesignEditor;

namespace Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors
{
    /// <summary>
    /// Edits the columns of a grid or table in their own window, which changes the collection in
    /// place.
    /// </summary>
    public class GridTableColumnCollectionEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var bag = context == null ? null : context.Instance as PropertyBag;
            string dataSource = (bag == null ? null : bag.GetPropertyValue("DataSource") as string) ?? "";
            using (var form = new GridTableColumnCollectionPropertiesForm(value, dataSource))
                form.ShowDialog();
            return value;
        }
    }
}
