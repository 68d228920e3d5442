/*
 * Saves clones of a popup menu's top-level items when it is created. RollBack replaces the menu's
 * current children with those clones. Every item must implement ICloneable.
 */
using System.Collections.Generic;

namespace Configurator.Configuration.FormElements.RollbackUtils
{
    class PopupMenuItemsRollback
    {
        private PopupMenu _Menu;
        //  Удаленные дочернии элементы
        private List<ConfigurationNode> _restoreItems = new List<ConfigurationNode>();

        public PopupMenuItemsRollback(PopupMenu menu)
        {
            _Menu = menu;
            foreach (ConfigurationNode item in menu.Nodes)
            {
                // Cloning at construction keeps later edits to the live items out of the snapshot.
                _restoreItems.Add((ConfigurationNode)((System.ICloneable)item).Clone());
            }
        }

        public void RollBack()
        {
            _Menu.Nodes.Clear();
            foreach (ConfigurationNode cn in _restoreItems)
                _Menu.Nodes.Add(cn);
        }
    }
}
