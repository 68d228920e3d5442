/*
 * A fixed, undeletable container for print forms. It shows in the tree as a grayed, localized
 * label and writes its children inside a PRINTFORMS element.
 */
using System.Xml;
using System.Windows.Forms;
using System.Drawing;

namespace Configurator.Configuration
{
	/// <summary>
	/// Класс, отвечающий за группу печатных форм
	/// </summary>
	public class PrintFormGroup : ConfigurationNode
	{
		public PrintFormGroup()
		{
			m_ImgIndex = 27;
		}

		public override bool CanDelete
		{
			get { return false; }
		}

		public override TreeNode GetTreeNode()
		{
			TreeNode node = base.GetTreeNode();
			// The grayed colour and the localized text are applied every time the node is built,
			// whatever text the base class set.
			node.ForeColor = SystemColors.GrayText;
			node.Text = ConfigurationTreeLanguage.GetCurrentLanguage().CatalogPrintForms;
			return node;
		}

		/// <summary>
		/// !Записывает объект в xml-файл!
		/// </summary>
		/// <param name="xmlWriter">Объект для записи</param>
		public override void WriteXml(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("PRINTFORMS");

			// Each child must be a ConfigurationNode, or the cast throws.
			foreach (INode node in Nodes)
			{
                ((ConfigurationNode)node).WriteXml(xmlWriter);
			}

			xmlWriter.WriteEndElement();
		}
		public override string Text
		{
			get
			{
				return ConfigurationTreeLanguage.GetCurrentLanguage().CatalogPrintForms;
			}
		}
	}
}
