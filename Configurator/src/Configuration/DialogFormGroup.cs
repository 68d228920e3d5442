/*
 * A fixed tree node, which cannot be deleted, that groups dialog forms under the id "Dialogs" and
 * shows a localized caption. It writes its children inside one DIALOGS element.
 */
using System.Windows.Forms;
using System.Xml;

namespace Configurator.Configuration
{
	public class DialogFormGroup : ConfigurationNode
	{
		//НуженКонструктор без параметра для рефлексии!
		public DialogFormGroup()
		{
            m_ImgIndex = 20;
			m_Id = "Dialogs";
		}

		public override bool CanDelete
		{
			get { return false; }
		}

		public override string Id
		{
			get { return "Dialogs"; }
		}

		public override string Text
		{
			get { return ConfigurationTreeLanguage.GetCurrentLanguage().DialogForms; }
		}

		public override TreeNode GetTreeNode()
		{
			TreeNode treeNode = base.GetTreeNode();
			treeNode.Text = ConfigurationTreeLanguage.GetCurrentLanguage().DialogForms;
			return treeNode;
		}

		public override void WriteXml(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("DIALOGS");
			// Each child writes its own XML, in child order.
			foreach (ConfigurationNode node in Nodes)
			{
				node.WriteXml(xmlWriter);
			}
			xmlWriter.WriteEndElement();
		}
	}
}
