/*
 * Edits a string in a multiline text box dropped down under the grid row. The box's text when the
 * drop-down closes becomes the new value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors
{
    /// <summary>
    /// Drop-down text box for text of several lines.
    /// </summary>
    public class MultilineStringEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without the editor service, as when no property grid hosts the edit, the value comes
            // back unchanged.
            var service = provider == null ? null : (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (service == null)
                return value;
            using (var textBox = new TextBox
            {
                Multiline = true,
                AcceptsReturn = true,
                AcceptsTab = true,
                ScrollBars = ScrollBars.Vertical,
                BorderStyle = BorderStyle.None,
                Size = new Size(250, 120),
                Text = value as string ?? ""
            })
            {
                // DropDownControl blocks until the drop-down closes, so the text read next is the
                // edited one. AcceptsReturn and AcceptsTab keep Enter and Tab inside the box.
                service.DropDownControl(textBox);
                return textBox.Text;
            }
        }
    }
}
