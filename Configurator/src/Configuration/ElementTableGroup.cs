/*
 * A fixed tree node, which cannot be deleted, with the id "Tables". It holds table parts, writes
 * them inside a TABLES element, and picks a help topic by whether it sits under a Document or a
 * Catalog.
 */
using System.Windows.Forms;
using Configurator.UI.Utils;
using System.Xml;

namespace Configurator.Configuration
{
	public class ElementTableGroup : ConfigurationNode, ISupportsContextHelp
	{
		public ElementTableGroup()
		{
			m_ImgIndex = 19;
		}

		/// <summary>
		/// This is the same key that GetRequisiteCollection and GetHeadAndTableCollection pass to
		/// the "Tables" indexer.
		/// </summary>
		public override string Id
		{
			get { return "Tables"; }
		}

		public override string Text
		{
			get {  return ConfigurationTreeLanguage.GetCurrentLanguage().TableParts; }
		}

		public override bool CanDelete
		{
			get { return false; }
		}

		public override TreeNode GetTreeNode()
		{
			var treeNode = base.GetTreeNode();
			treeNode.Text = ConfigurationTreeLanguage.GetCurrentLanguage().TableParts;
			return treeNode;
		}

		public override void WriteXml(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("TABLES");
			foreach (ConfigurationNode node in Nodes)
				node.WriteXml(xmlWriter);
			xmlWriter.WriteEndElement();
		}

		public HelpCommand GetCommand()
		{
			if (NodeUtilities.FindParent<Document>(this, false) != null)
			{
				return HelpCommand.CreateTopicCommand("DocumentTable");
			}
			else if (NodeUtilities.FindParent<Catalog>(this, false) != null)
			{
				return HelpCommand.CreateTopicCommand("ElementTable");
			}
			return null;
		}

		/// <summary>
		/// Every change to the child collection is forwarded with requireDbUpdate true, whatever
		/// the caller passed.
		/// </summary>
		protected override void OnChildrenCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e, bool requireDbUpdate = false)
		{
			base.OnChildrenCollectionChanged(e, true);
		}
	}
}
