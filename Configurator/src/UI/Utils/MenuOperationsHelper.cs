using System;
using System.Windows.Forms;
using Configurator.Configuration;

namespace Configurator.UI.Utils
{
    /// <summary>
    /// Вспомогательный класс для операций с узлами дерева вызываемых в контекстном меню
    /// </summary>
    internal class MenuOperationsHelper
    {
        /// <summary>
        /// Проверяет, правомерна ли операция по добавлению пункта меню рядом
        /// </summary>
        /// <param name="node">Пункт меню, рядом с которым пытаются расположить новый пункт меню</param>
        public static Boolean CanAddSiblingItem(INode node)
        {
            // Every check throws ArgumentNullException on null and InvalidOperationException for a
            // node without a parent. The exception is a PopupMenu, which is answered first because
            // it is the root of the menu. A PopupMenu gets no sibling items.
            if (node == null)
            {
                throw new ArgumentNullException();
            }
            if (node is Configuration.FormElements.PopupMenu)
            {
                return false;
            }
            if (node.Parent == null)
            {
                throw new InvalidOperationException("Node must have parent");
            }
            // Children of a system item are locked, so no new items may be placed beside them.
            if (IsSystemPopupMenuItem(node.Parent))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Проверяет, правомерна ли операция по добавлению пункта меню второго уровня
        /// </summary>
        /// <param name="node">Пункт меню, в который пытаются добавить новый пункт меню</param>
        public static Boolean CanAddSubItem(INode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException();
            }
            // Only the node itself is examined, so no parent is required. Separators and system
            // items cannot hold sub-items.
            if (node is Separator)
            {
                return false;
            }
            if (IsSystemPopupMenuItem(node))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Проверяет, правомерна ли операция по добавлению разделителя рядом
        /// </summary>
        /// <param name="node">Пункт меню, рядом с которым пытаются расположить новый разделитель</param>
        public static Boolean CanAddSiblingSeparator(INode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException();
            }
            // Unlike items, a separator may be added when the PopupMenu itself is the target.
            if (node is Configuration.FormElements.PopupMenu)
            {
                return true;
            }
            if (node.Parent == null)
            {
                throw new InvalidOperationException("Node must have parent");
            }
            if (IsSystemPopupMenuItem(node.Parent))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Проверяет, правомерна ли операция по удалению пункта или разделителя меню
        /// </summary>
        /// <param name="node">Пункт меню, из которого может быть удалён разделитель</param>
        public static Boolean CanRemove(INode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException();
            }
            if (node is Configuration.FormElements.PopupMenu)
            {
                return false;
            }
            if (node.Parent == null)
            {
                throw new InvalidOperationException("Node must have parent");
            }
            // A system item is never removable.
            if (IsSystemPopupMenuItem(node))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Проверяет, правомерна ли операция по перемещению пункта меню на уровень выше
        /// </summary>
        /// <param name="node">Пункт меню, который может быть перемещён</param>
        public static Boolean CanMoveToUpperLevel(INode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException();
            }
            if (node is Configuration.FormElements.PopupMenu)
            {
                return false;
            }
            if (node.Parent == null)
            {
                throw new InvalidOperationException("Node must have parent");
            }
            if (IsSystemPopupMenuItem(node))
            {
                return false;
            }
            // Items directly under the PopupMenu are already at the top level.
            return !(node.Parent is Configuration.FormElements.PopupMenu);
        }

        /// <summary>
        /// Проверяет, правомерна ли операция по перемещению пункта меню на уровень ниже
        /// </summary>
        /// <param name="node">Пункт меню, который может быть перемещён</param>
        public static Boolean CanMoveToLowerLevel(INode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException();
            }
            if (node is Configuration.FormElements.PopupMenu)
            {
                return false;
            }
            if (node.Parent == null)
            {
                throw new InvalidOperationException("Node must have parent");
            }
            if (IsSystemPopupMenuItem(node))
            {
                return false;
            }
            // The previous sibling must pass the same tests as in CanAddSubItem: it must exist,
            // and it must be neither a separator nor a system item. So the first child can never
            // move down a level.
            INode prevsibling = NodeUtilities.PreviousSibling(node);
            return (prevsibling != null) && !(prevsibling is Separator) && !IsSystemPopupMenuItem(prevsibling);
        }

        /// <summary>
        /// Проверяет, правомерна ли операция по перемещению пункта меню вверх
        /// </summary>
        /// <param name="node">Пункт меню, который может быть перемещён</param>
        public static Boolean CanMoveUp(INode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException();
            }
            if (node is Configuration.FormElements.PopupMenu)
            {
                return false;
            }
            if (node.Parent == null)
            {
                throw new InvalidOperationException("Node must have parent");
            }
            if (IsSystemPopupMenuItem(node))
            {
                return false;
            }
            INode prevsibling = NodeUtilities.PreviousSibling(node);
            // The first child cannot move up, and no item may pass above a system item.
            if (prevsibling == null)
            {
                return false;
            }
            return !IsSystemPopupMenuItem(prevsibling);
        }

        /// <summary>
        /// Проверяет, правомерна ли операция по перемещению пункта меню вниз
        /// </summary>
        /// <param name="node">Пункт меню, который может быть перемещён</param>
        public static Boolean CanMoveDown(INode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException();
            }
            if (node is Configuration.FormElements.PopupMenu)
            {
                return false;
            }
            if (node.Parent == null)
            {
                throw new InvalidOperationException("Node must have parent");
            }
            if (IsSystemPopupMenuItem(node))
            {
                return false;
            }
            // Only position is checked here: every item but the last may move down.
            return node.Parent.Nodes.IndexOf(node) < node.Parent.Nodes.Count - 1;
        }

        /// <summary>
        /// Определяет, является ли пункт меню системным
        /// </summary>
        /// <param name="node">Проверяемый пункт меню</param>
        private static Boolean IsSystemPopupMenuItem(INode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException();
            }
            // Only PopupMenuItem carries IsSystem. Separators and all other nodes never count as
            // system.
            return (node is Configuration.FormElements.PopupMenuItem) && ((Configuration.FormElements.PopupMenuItem)node).IsSystem;
        }
    }
}
