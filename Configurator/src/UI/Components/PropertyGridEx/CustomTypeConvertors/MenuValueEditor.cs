using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Configurator.Configuration.FormElements;
using Configurator.Configuration.FormElements.RollbackUtils;
using Configurator.UI.Forms;

namespace Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors
{
    /// <summary>
    /// Edits a popup menu's tree in the menu editor; a cancelled edit takes the menu's items back.
    /// </summary>
    public class MenuValueEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var tree = value as TreeNode;
            var menu = PropertyBag.GetSource(context) as PopupMenu;
            if (tree == null || menu == null)
                return value;
            var rollback = new PopupMenuItemsRollback(menu);
            using (var editor = new MenuEditorForm(tree))
            {
                // A new tree object makes the grid store the edited one.
                if (editor.ShowDialog() == DialogResult.OK)
                    return tree.Clone();
            }
            rollback.RollBack();
            return value;
        }
    }
}
