/*
 * Provides extension methods for walking the INode tree: depth-first descendant lists, sibling
 * lookup within the parent, and searches up through ancestors by type or predicate. The traversals
 * build complete lists eagerly, in pre-order, and never include the starting node. Ancestor
 * searches return null or default(T) when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Configurator.Configuration
{
    public static class NodeUtilities
    {
        /// <summary>
        /// Pre-order: each child comes before its own descendants, then the next child. A leaf node
        /// yields an empty list.
        /// </summary>
        public static IEnumerable<INode> GetNodes(this INode node)
        {
            var nodes = new List<INode>();

            foreach (var child in node.Nodes)
            {
                nodes.Add(child);
                nodes.AddRange(child.GetNodes());
            }

            return nodes;
        }

        public static IEnumerable<TNode> GetNodes<TNode>(this INode node) where TNode: INode
        {
            return node.GetNodes(n => n is TNode).Cast<TNode>();
        }

        /// <summary>
        /// Children that fail the predicate are still descended into, so matches deeper down are
        /// still found.
        /// </summary>
        public static IEnumerable<INode> GetNodes(this INode node, Func<INode, bool> predicate)
        {
            var nodes = new List<INode>();

            foreach (var child in node.Nodes)
            {
                if (predicate(child))
                {
                    nodes.Add(child);
                }

                nodes.AddRange(child.GetNodes(predicate));
            }

            return nodes;
        }

        /// <summary>
        /// Throws for a root node and returns null for the last child. The position is found with
        /// IndexOf.
        /// </summary>
        public static INode NextSibling(this INode node)
        {
            if (node.Parent == null)
                throw new InvalidOperationException();
            var n = node.Parent.Nodes.IndexOf(node);
            if (n + 1 >= node.Parent.Nodes.Count)
                return null;
            return node.Parent.Nodes[n + 1];
        }

        /// <summary>
        /// The mirror of NextSibling: throws for a root node and returns null for the first child.
        /// </summary>
        public static INode PreviousSibling(this INode node)
        {
            if (node.Parent == null)
                throw new InvalidOperationException("Node must have parent");
            var n = node.Parent.Nodes.IndexOf(node);
            if (n - 1 < 0)
                return null;
            return node.Parent.Nodes[n - 1];
        }

        /// <summary>
        /// Starts from the parent unless includingThis is set. When nothing matches, the result is
        /// default(T), which is null for reference types.
        /// </summary>
        public static T FindParent<T>(this INode node, bool includingThis = false)
        {
            if (includingThis && node is T)
                return (T)node;

            var current = node.Parent;
            while (current != null)
            {
                if (current is T)
                    return (T)current;

                current = current.Parent;
            }

            return default(T);
        }

        public static bool HasParent<T>(this INode node)
        {
            return node.FindParent<T>() != null;
        }
        /// <summary>
        /// Never tests the node itself, only its ancestors.
        /// </summary>
        public static INode FindParent(this INode node, Func<INode, bool> predicate)
        {
            var current = node.Parent;
            while (current != null)
            {
                if (predicate(current))
                    return current;

                current = current.Parent;
            }

            return null;
        }

        /// <summary>
        /// Same pre-order walk as GetNodes&lt;TNode&gt;, but T needs no INode constraint and the
        /// result is an array. A null node yields an empty array.
        /// </summary>
        public static TChild[] FindChildren<TChild>(this INode node)
        {
            var list = new List<TChild>();

            if (node != null)
            {
                foreach (var child in node.Nodes)
                {
                    if (child is TChild)
                        list.Add((TChild)child);

                    list.AddRange(child.FindChildren<TChild>());
                }
            }

            return list.ToArray();
        }
    }
}
