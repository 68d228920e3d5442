/*
 * Drops down a ColumnWidthEditorControl for a ColumnWidth value. It also passes the control the
 * width of the edited column's parent element, so the control can work in pixels or in percent of
 * the table.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using Configurator.Configuration.Design;
using Configurator.UI.Components.PropertyGridEx.Components;

namespace Configurator.UI.Components.PropertyGridEx.CustomTypeEditors
{
    /// <summary>
    /// Drop-down that sets a column width in pixels or in percent of the table's width.
    /// </summary>
    public class ColumnWidthEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var service = provider == null ? null : (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            var width = value as ColumnWidth;
            // Without the editor service or a ColumnWidth value, the grid keeps the current value.
            if (service == null || width == null)
                return value;
            var column = PropertyBag.GetSource(context) as DesignElement;
            // If the edited object isn't a DesignElement, or its parent isn't one, the table width
            // passed is 0.
            var table = column == null ? null : column.Parent as DesignElement;
            using (var control = new ColumnWidthEditorControl(width, table == null ? 0 : table.Width) { Tag = service })
            {
                service.DropDownControl(control);
                // DropDownControl blocks until the drop-down closes, so Value is read after the
                // user's edit.
                return control.Value;
            }
        }
    }
}
