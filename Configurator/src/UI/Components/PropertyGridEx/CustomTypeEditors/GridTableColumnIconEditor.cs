using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using Configurator.Configuration.Design;
using Configurator.UI.Components.PropertyGridEx.Components;

namespace Configurator.UI.Components.PropertyGridEx.CustomTypeEditors
{
    /// <summary>
    /// Drop-down of the configuration's image lists to pick an icon from (WPF).
    /// </summary>
    public class GridTableColumnIconEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var service = provider == null ? null : (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (service == null)
                return value;
            // The selector changes and disposes the pointer it holds, so it gets a copy.
            var icon = value as IconPointer;
            var selector = new IconSelectorControl { Tag = service, Value = icon == null ? null : (IconPointer)icon.Clone() };
            using (var host = new WPFControlHost(selector, new Size(250, 300)))
                service.DropDownControl(host);
            return selector.Value;
        }
    }
}
