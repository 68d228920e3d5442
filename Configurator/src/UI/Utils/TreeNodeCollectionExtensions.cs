/*
 * Adds or inserts a tree node and then makes it the TreeView's selected node. By default the
 * node's whole subtree is expanded as well.
 */
using System;
using System.Windows.Forms;

namespace Configurator.UI.Utils
{
    public static class TreeNodeCollectionExtensions
    {
        public static void AddSelected(this TreeNodeCollection nodes, TreeNode node, Boolean expandSubNodes = true)
        {
            nodes.Add(node);
            SelectNode(node, expandSubNodes);
        }

        public static void InsertSelected(this TreeNodeCollection nodes, int index, TreeNode node,
            Boolean expandSubNodes = true)
        {
            nodes.Insert(index, node);
            SelectNode(node, expandSubNodes);
        }

        private static void SelectNode(TreeNode node, Boolean expandSubNodes)
        {
            // node.TreeView is set only once the node is inside a tree, so selection must follow
            // Add/Insert. A collection not yet attached to a TreeView leaves it null here.
            node.TreeView.SelectedNode = node;
            if (expandSubNodes)
            {
                node.ExpandAll();
            }
        }
    }
}
