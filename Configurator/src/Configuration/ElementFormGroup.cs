/*
 * A fixed tree node, which cannot be deleted, that groups forms under the id "Forms". Its tree
 * node and Text both show the localized catalog element forms caption.
 */
using System.Windows.Forms;

namespace Configurator.Configuration
{
	public class ElementFormGroup : ConfigurationNode
	{
		//НуженКонструктор без параметра для рефлексии!
		public ElementFormGroup()
		{
            m_ImgIndex = 14;
			m_Id = "Forms";
		}

		public override bool CanDelete
		{
			get { return false; }
		}

		public override TreeNode GetTreeNode()
		{
			var treeNode = base.GetTreeNode();
			treeNode.Text = ConfigurationTreeLanguage.GetCurrentLanguage().CatalogElementForms;
			return treeNode;
		}

		public override string Text
		{
			get { return ConfigurationTreeLanguage.GetCurrentLanguage().CatalogElementForms;}
		}
	}
}
