/*
 * Base for drop-down type pickers. Each subclass only supplies a NodeType. EditValue builds a
 * TypeEditorControl for that NodeType, seeds it with the current value and stores the control's
 * value once the drop-down closes.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using Configurator.UI.Components.PropertyGridEx.Components;

namespace Configurator.UI.Components.PropertyGridEx.CustomTypeEditors
{
    /// <summary>
    /// Drop-down of the base and configured types that NodeType allows; the value is the type
    /// identifier.
    /// </summary>
    public abstract class TypeDropDownEditor : UITypeEditor
    {
        /// <summary>
        /// Passed to TypeEditorControl to choose which types it lists; CodeRequisiteTypeEditor, for
        /// instance, supplies NodeType.CodeRequisite.
        /// </summary>
        protected abstract NodeType NodeType { get; }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var service = provider == null ? null : (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            // Without the editor service, the value is kept.
            if (service == null)
                return value;
            using (var control = new TypeEditorControl(NodeType) { Tag = service })
            {
                // The value must be set before DropDownControl, which blocks until the drop-down
                // closes; afterwards Value holds the user's choice.
                control.Value = value;
                service.DropDownControl(control);
                return control.Value;
            }
        }
    }
}
