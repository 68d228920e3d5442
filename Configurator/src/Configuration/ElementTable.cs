/*
 * Describes a table section made of requisites, with a table name and a GUID, written as a TABLE
 * element with its child requisites inside. Changes to its children always ask for a database
 * update. The table name is read-only in the property grid, so it is set in code, through Create
 * or the two-argument constructor.
 */
using System.Windows.Forms;
using System;
using System.Xml.Serialization;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.Validators;
using System.Xml;

namespace Configurator.Configuration
{
	public class ElementTable : RequisiteContainer, IUniquelyIdentified
	{
		public ElementTable()
		{
            m_ImgIndex = 11;
		}
		public ElementTable(string name, string tablename)
			: base(name)
		{
			m_ImgIndex = 11;
			TableName = tablename;
		}

		private string _tableName;
		[Property(DisplayName = "Prop_TableName",
			Category = "Prop_Identification", ReadOnly = true)]
		public string TableName
		{
			get { return _tableName; }
			set { _tableName = value; OnChanged(true); }
		}

		private string m_Guid;
		/// <summary>
		/// Уникальный идентификатор объекта конфигурации
		/// </summary>
		[Property(DisplayName = "Prop_Guid",
			Category = "Prop_Identification",
			Description = "Prop_RegisterObjectGuidDescription",
			ValueValidator = typeof(GuidValueValidator),
			Order = 10,
			HelpTopicPath = "Guid")]
		public string GUID
		{
			get { return m_Guid; }
			set { m_Guid = value; OnChanged(true); }
		}

		public override void WriteXml(System.Xml.XmlWriter xmlWriter)
		{
			
			xmlWriter.WriteStartElement("TABLE");

			xmlWriter.WriteAttributeString("ID", m_Id);
			xmlWriter.WriteAttributeString("REQUISITENUM", RequisiteNum.ToString());
			xmlWriter.WriteAttributeString("TABLENAME", TableName);
			// The attributes are written in the order ID, REQUISITENUM, TABLENAME, GUID, followed
			// by each child's own element.
			xmlWriter.WriteAttributeString("GUID", GUID);
            //запись узлов
			foreach (INode node in Nodes)
			{
                ((ConfigurationNode)node).WriteXml(xmlWriter);
			}

			xmlWriter.WriteEndElement();
		}

		public static ElementTable Create(string TableName)
		{
			// Uses the parameterless constructor, so no name reaches the base class. Only
			// TableName and a new GUID are set.
			ElementTable res = new ElementTable();
			res.TableName = TableName;
			res.GUID = Guid.NewGuid().ToString();
		    return res;
		}

	    protected override void OnChildrenCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e, bool requireDbUpdate = false)
	    {
	        // Always passes true for requireDbUpdate, whatever value the caller gave.
	        base.OnChildrenCollectionChanged(e, true);
	    }
	}
}
