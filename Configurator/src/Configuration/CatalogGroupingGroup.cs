/*
 * Serves as the fixed, undeletable container of catalog groupings, with the id "Groupings". Its
 * tree caption and Text both come from the current language's CatalogGroupings string. WriteXml
 * wraps the children's output in a GROUPS element, and GetCommand points context help at the
 * "Groups" topic.
 */
using System.Xml;
using System.Collections.Specialized;
using System.Windows.Forms;
using Configurator.UI.Utils;

namespace Configurator.Configuration
{
	public class CatalogGroupingGroup : ConfigurationNode, ISupportsContextHelp
	{
		public CatalogGroupingGroup() : base()
		{
            m_ImgIndex = 35;
            m_Id = "Groupings";
		}

		public override bool CanDelete
		{
			get
			{
				return false;
			}
		}

		public override TreeNode GetTreeNode()
		{
			TreeNode res = base.GetTreeNode();
			res.Text = ConfigurationTreeLanguage.GetCurrentLanguage().CatalogGroupings;
			return res;
		}

		public override void WriteXml(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("GROUPS");

            foreach (ConfigurationNode node in this.Nodes)
                node.WriteXml(xmlWriter);
            xmlWriter.WriteEndElement();
        }

		public override string Text
		{
			get
			{
				return ConfigurationTreeLanguage.GetCurrentLanguage().CatalogGroupings;
			}
		}

		protected override void OnChildrenCollectionChanged(NotifyCollectionChangedEventArgs e, bool requireDbUpdate = false)
        {
            // Passes true whatever the caller gave, so every add, remove or replace among the
            // groupings asks for a database update.
            base.OnChildrenCollectionChanged(e, true);
        }

        public HelpCommand GetCommand()
        {
            return HelpCommand.CreateTopicCommand("Groups");
        }
	}
}
