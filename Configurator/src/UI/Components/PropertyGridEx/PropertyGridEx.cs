using System.Windows.Forms;
using Configurator.UI.Utils;
using Configurator.Utils;

namespace Configurator.UI.Components.PropertyGridEx
{
    /// <summary>
    /// The property grid of the program. Its help is the topic of the selected property: the
    /// PropertyHelpBasePath of the edited object joined with the property's HelpTopicPath.
    /// </summary>
    public class PropertyGridEx : PropertyGrid, ISupportsContextHelp
    {
        /// <summary>
        /// Selects the row whose label is the given text.
        /// </summary>
        public void SelectCell(string label)
        {
            GridItem root = SelectedGridItem;
            if (root == null)
                return;
            while (root.Parent != null)
                root = root.Parent;
            GridItem item = FindItem(root, label);
            if (item != null)
                item.Select();
        }

        private static GridItem FindItem(GridItem parent, string label)
        {
            foreach (GridItem item in parent.GridItems)
            {
                if (item.GridItemType == GridItemType.Property && item.Label == label)
                    return item;
                GridItem found = FindItem(item, label);
                if (found != null)
                    return found;
            }
            return null;
        }

        public HelpCommand GetCommand()
        {
            var bag = SelectedObject as PropertyBag;
            var helpBase = bag == null ? null : bag.Value as IPropertyHelpBase;
            GridItem item = SelectedGridItem;
            if (helpBase == null || item == null || item.PropertyDescriptor == null)
                return null;
            var attribute = (PropertyAttribute)item.PropertyDescriptor.Attributes[typeof(PropertyAttribute)];
            if (attribute == null || string.IsNullOrEmpty(attribute.HelpTopicPath))
                return null;
            string key = helpBase.PropertyHelpBasePath + "." + attribute.HelpTopicPath;
            return HelpStructure.Pages.ContainsKey(key) ? HelpCommand.CreateTopicCommand(key) : null;
        }
    }
}
