/*
 * Models one catalog grouping as a configuration node whose children normally come from Create: a
 * head, a table group and a form with id "GroupForm". Head, Tables and GroupForm find those
 * children again by scanning Nodes for an exact runtime type. Main and GUID report each change
 * through OnChanged(true). WriteXml writes a GROUP element with the grouping's attributes and then
 * has each child write itself inside it, in collection order.
 */
using System;
using System.Xml;
using System.Windows.Forms;

namespace Configurator.Configuration
{
	public class CatalogGrouping : ConfigurationNode, IUniquelyIdentified
	{
		private bool m_Main = false;
		private string m_Guid;

		public CatalogGrouping()
        {
            m_ImgIndex = 36;
        }

		/// <summary>
		/// XmlIgnore keeps this derived lookup out of XmlSerializer output. The scan compares
		/// GetType() exactly, so a subclass of ElementHead would not match; with no matching child
		/// the result is null.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public ElementHead Head
		{
			get
			{
				foreach (ConfigurationNode node in this.Nodes)
				{
					if (node.GetType() == typeof(ElementHead))
					{
						return (ElementHead)node;
					}
				}

				return null;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public ElementTableGroup Tables
		{
			get
			{
				foreach (ConfigurationNode node in this.Nodes)
				{
					if (node.GetType() == typeof(ElementTableGroup))
					{
						return (ElementTableGroup)node;
					}
				}

				return null;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public ConfigurationElementForm GroupForm
		{
			get
			{
				foreach(ConfigurationNode node in this.Nodes)
				{
					if (node.GetType() == typeof(ConfigurationElementForm))
					{
						return (ConfigurationElementForm)node;
					}
				}
				
				return null;
			}
		}

		/// <summary>
		/// Written as GROUPINGNUM and, in Create, appended to the head's id.
		/// </summary>
		public int GroupingNumber
		{
			get;
			set;
		}

		[System.Xml.Serialization.XmlAttribute]
		public int TableNumber
		{
			get;
			set;
		}
		
		/// <summary>
		/// The setter calls OnChanged(true) even when the value is unchanged; GetTreeNode reads the
		/// backing field to pick the icon.
		/// </summary>
		public bool Main
		{
			get
			{
				return m_Main;
			}
			set
			{
				m_Main = value;
				OnChanged(true);
			}
		}

		[Configurator.UI.Components.PropertyGridEx.Property(
			DisplayName = "Prop_Guid", 
			Category = "Prop_Identification",
			Description = "Prop_RegisterObjectGuidDescription",
			ValueValidator = typeof(Configurator.UI.Components.PropertyGridEx.Validators.GuidValueValidator),
			Order = 10)]
		public string GUID
		{
			get
			{
				return m_Guid;
			}
			set
			{
				m_Guid = value;
				OnChanged(true);
			}
		}

		public override TreeNode GetTreeNode()
		{
			TreeNode res = base.GetTreeNode();
			// Main groupings get a different icon in both the normal and the selected state.
			if (m_Main)
			{
				res.ImageIndex = 38;
				res.SelectedImageIndex = 38;
			}

			return res;
		}

		public override void WriteXml(XmlWriter xmlWriter)
        {
			xmlWriter.WriteStartElement("GROUP");
			xmlWriter.WriteAttributeString("ID", m_Id);
			xmlWriter.WriteAttributeString("GROUPINGNUM", GroupingNumber.ToString());
			xmlWriter.WriteAttributeString("TABLENUM", TableNumber.ToString());
			// Convert.ToInt32 turns the flag into 1 or 0, so a main grouping is written as
			// MAIN="1".
			xmlWriter.WriteAttributeString("MAIN", Convert.ToInt32(m_Main).ToString());
			// Уникальный идентификатор группы
			xmlWriter.WriteAttributeString("GUID", GUID);

            // Children are written before WriteEndElement, so their elements nest inside GROUP.
            foreach (ConfigurationNode node in this.Nodes)
                node.WriteXml(xmlWriter);
            xmlWriter.WriteEndElement();
        }

		/// <summary>
		/// Builds a grouping with TableNumber 1 and a fresh GUID string. The head id joins the
		/// literal "CG0", the catalog number, "H" and the grouping number: catalogNumber 5 and
		/// groupingNumber 2 give "CG05H2", and catalogNumber 12 gives "CG012H2".
		/// </summary>
		public static CatalogGrouping Create(int catalogNumber, int groupingNumber)
		{
			CatalogGrouping newGrouping = new CatalogGrouping
            {
                GroupingNumber = groupingNumber,
                TableNumber = 1,
				GUID = Guid.NewGuid().ToString()
            };

			newGrouping.Nodes.Add(new ElementHead("CG0" + catalogNumber.ToString() + "H" + newGrouping.GroupingNumber.ToString()));
			newGrouping.Nodes.Add(new ElementTableGroup());
			// The id "GroupForm" is the key ApplySettings later uses with Nodes["GroupForm"].
			ConfigurationElementForm groupForm = new ConfigurationElementForm("GroupForm");
			groupForm.TreeNode.Text = ConfigurationTreeLanguage.GetCurrentLanguage().CatalogGroupForm;
            newGrouping.Nodes.Add(groupForm);

            return newGrouping;
        }

		protected override void ApplySettings()
		{
			// Relies on the child Create added under the id "GroupForm". If no child has that id,
			// or it is not a ConfigurationElementForm, the as-cast yields null and the next line
			// throws.
			ConfigurationElementForm groupForm = Nodes["GroupForm"] as ConfigurationElementForm;

			groupForm.TreeNode.Text = groupForm.Text;
		}
	}
}
