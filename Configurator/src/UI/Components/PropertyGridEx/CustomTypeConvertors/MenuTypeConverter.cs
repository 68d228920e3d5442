using System.Windows.Forms;

namespace Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors
{
    /// <summary>
    /// Shows a menu tree as a summary with the count of its top items.
    /// </summary>
    public class MenuTypeConverter : CollectionTypeConverter
    {
        protected override int GetCount(object value)
        {
            var menu = value as TreeNode;
            return menu == null ? 0 : menu.Nodes.Count;
        }
    }
}
