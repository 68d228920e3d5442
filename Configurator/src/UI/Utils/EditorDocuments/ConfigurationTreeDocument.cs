/*
 * Exposes the configuration tree window as one searchable editor document, with opening and
 * activation routed through the main form. A search is built by flattening the tree view into a
 * depth-first node list and trimming it to the requested area around the selected node. The
 * trimmed list goes to a CollectionSearch that matches node text. Each hit is wrapped in a node
 * fragment that can show, select and check its node against the live tree. Replace requests, and
 * areas that leave no nodes, get a FakeSearchReplace.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Configurator.Configuration;
using Configurator.UI.Forms;
using Configurator.UI.Utils.Editors;

namespace Configurator.UI.Utils.EditorDocuments
{
    internal class ConfigurationTreeDocument : ISearchableEditorDocument
    {
        /// <summary>
        /// Pre-order walk: the node comes first, then each child's subtree in child order, so a
        /// parent always precedes its descendants.
        /// </summary>
        private static IEnumerable<TreeNode> GetTreeNodes( TreeNode node )
        {
            var result = new List<TreeNode> { node };
            result.AddRange( node.Nodes.Cast<TreeNode>().SelectMany( n => GetTreeNodes( n ) ) );
            return result;
        }

        private static IEnumerable<TreeNode> GetTreeNodes()
        {
            return
                MainForm.Current.ConfigurationTreeForm.treeViewConf.Nodes.Cast<TreeNode>().SelectMany(
                    n => GetTreeNodes( n ) );
        }

        /// <summary>
        /// Singleton
        /// </summary>
        private ConfigurationTreeDocument()
        {
        }

        private static TreeNode SelectedNode
        {
            get { return MainForm.Current.ConfigurationTreeForm.treeViewConf.SelectedNode; }
        }

        private static CollectionSearch GetSearch( IEnumerable<TreeNode> nodes, SearchOptions options )
        {
            return new CollectionSearch( nodes.Select( n => ( ISelectableDocumentFragment )new ConfigurationTreeNodeContent( n ) ), options,
                                         c => ( ( ConfigurationTreeNodeContent )c ).Node.Text );
        }

        #region IEditorDocument Members

        public bool IsOpened()
        {
            return MainForm.Current.ShowConfigurationTree;
        }

        public bool Open()
        {
            MainForm.Current.ShowConfigurationTree = true;
            return true;
        }

        public bool IsActive()
        {
            return MainForm.Current.ActiveMdiChild is ConfigurationTreeForm;
        }

        public void Activate()
        {
            Open();
            MainForm.Current.ConfigurationTreeForm.Activate();
        }

        #endregion

        #region ISearchableEditorDocument Members

        /// <summary>
        /// The one shared instance; node fragments return it as their document.
        /// </summary>
        public static readonly ConfigurationTreeDocument Current = new ConfigurationTreeDocument();

        public ISearch BeginSearch( SearchOptions options, DocumentArea searchArea )
        {
            // Tree nodes are not replaceable, so Replace mode gets an empty search.
            if ( options.SearchMode == SearchMode.Replace )
                return new FakeSearchReplace( options );
            if ( searchArea == DocumentArea.Selection )
            {
                if ( SelectedNode == null )
                    return new FakeSearchReplace( options );
                // Skip(1) drops the selected node itself, leaving only its descendants.
                return GetSearch( GetTreeNodes( SelectedNode ).Skip( 1 ), options );
            }
            if ( searchArea == DocumentArea.Empty )
                return new FakeSearchReplace( options );
            IEnumerable<TreeNode> nodes = GetTreeNodes();
            // Area flags cut the flat list at the selected node. For AfterSelection alone,
            // SkipWhile stops at the selected node and Skip(1) removes it. For BeforeSelection
            // with Selection, TakeWhile keeps the earlier nodes and the selected node is appended.
            // With no selection, SkipWhile discards every node and TakeWhile keeps every node.
            if ( ( searchArea & DocumentArea.BeforeSelection ) == 0 )
            {
                nodes = nodes.SkipWhile( n => n != SelectedNode );
                if ( ( searchArea & DocumentArea.Selection ) == 0 )
                    nodes = nodes.Skip( 1 );
            }
            if ( ( searchArea & DocumentArea.AfterSelection ) == 0 )
            {
                nodes = nodes.TakeWhile( n => n != SelectedNode );
                if ( ( searchArea & DocumentArea.Selection ) != 0 && SelectedNode != null )
                    nodes = nodes.Concat( new List<TreeNode> { SelectedNode } );
            }
            // An area that leaves no nodes gets the empty search.
            if ( !nodes.Any() )
                return new FakeSearchReplace( options );
            return GetSearch( nodes, options );
        }

        public ISelectableDocumentFragment SelectedContent
        {
            get
            {
                if ( SelectedNode == null )
                    return null;
                return new ConfigurationTreeNodeContent( SelectedNode );
            }
        }

        private class ConfigurationTreeNodeContent : ISelectableDocumentFragment
        {
            public readonly TreeNode Node;

            public ConfigurationTreeNodeContent( TreeNode node )
            {
                Node = node;
            }

            public bool IsSelected()
            {
                return MainForm.Current.ConfigurationTreeForm.treeViewConf.SelectedNode == Node;
            }

            public void Select()
            {
                // Show runs first so the tree window is open and active and the node is scrolled
                // into view before the selection moves to it.
                Show();
                MainForm.Current.ConfigurationTreeForm.treeViewConf.SelectedNode = Node;
            }

            public IEditorDocument Document
            {
                get { return Current; }
            }

            public void Show()
            {
                Document.Activate();
                Node.EnsureVisible();
            }

            public bool IsValid()
            {
                // A fragment stays valid only while its node is still reachable in the tree; this
                // walks the whole tree on each call.
                return GetTreeNodes().Contains( Node );
            }
        }

        #endregion
    }
}
