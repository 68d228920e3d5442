/*
 * Drops down a WPF list of the data sources that an IBindable form element offers and stores the
 * Id of the chosen node. The sources are read once into an array, and the current identifier
 * preselects the matching node. The control is hosted in a 250×200 WPFControlHost shown through
 * the grid's editor service.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms.Design;
using Configurator.Configuration;
using Configurator.Configuration.FormElements;
using Configurator.UI.Components.PropertyGridEx.Components;

namespace Configurator.UI.Components.PropertyGridEx.CustomTypeEditors
{
    /// <summary>
    /// Drop-down of the requisites a form element can be bound to (WPF); the value is the
    /// requisite's identifier.
    /// </summary>
    public class DataSourceTypeEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var service = provider == null ? null : (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            var bindable = PropertyBag.GetSource(context) as IBindable;
            // Without the service, a bindable element or its list of sources, the value is left as
            // it is.
            if (service == null || bindable == null || bindable.AvailableDataSources == null)
                return value;
            // ToArray reads AvailableDataSources once, so the list shown and the lookup below use
            // the same nodes.
            INode[] sources = bindable.AvailableDataSources.ToArray();
            var control = new DataSourceEditorControl { Tag = service };
            control.SetDataSources(sources);
            // A value that isn't a string, or that matches no Id, leaves nothing selected.
            control.Value = sources.FirstOrDefault(s => s.Id == value as string);
            using (var host = new WPFControlHost(control, new Size(250, 200)))
                service.DropDownControl(host);
            // No selection after closing stores an empty string, not null.
            return control.Value == null ? "" : control.Value.Id;
        }
    }
}
