/*
 * Hands the current format string to a WPF FormatEditor shown as a 320×330 drop-down and stores
 * the string it holds afterwards.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using Configurator.UI.Components.PropertyGridEx.Components;

namespace Configurator.UI.Components.PropertyGridEx.CustomTypeEditors
{
    /// <summary>
    /// Drop-down that builds a format string ("ND=10;NFD=2") from its parts (WPF).
    /// </summary>
    public class FormatStringEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var service = provider == null ? null : (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            // Without the editor service no drop-down can be shown, so the value stays.
            if (service == null)
                return value;
            // A value that isn't a string reaches the editor as null.
            var editor = new FormatEditor(value as string);
            using (var host = new WPFControlHost(editor, new Size(320, 330)))
                service.DropDownControl(host);
            // DropDownControl returns when the drop-down closes, so Value is read after the edit;
            // whatever the editor then holds is stored.
            return editor.Value;
        }
    }
}
