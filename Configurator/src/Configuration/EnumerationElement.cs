/*
 * A single enumeration value: a node with a GUID and a view, written with its children as an
 * ENUMERATIONELEMENT element. Clone copies only the Id and GUID, so the copy starts with a default
 * view and no children.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;
using Configurator.UI.Components.PropertyGridEx.Validators;

namespace Configurator.Configuration
{
	public class EnumerationElement : ConfigurationNode, ICloneable, IUniquelyIdentified
	{
		public EnumerationElement()
		{
			m_ImgIndex = 26;
		}

		public EnumerationElement(string Name, string guid)
			: base(Name)
		{
			// Assigned through the setter, so construction already calls OnChanged(true).
			GUID = guid;
			m_ImgIndex = 26;
		}

		private string _guid;
		private View m_View = new View();
		[Property(DisplayName = "Prop_Guid", Category = "Prop_Identification",
			Description = "Prop_RegisterObjectGuidDescription", ValueValidator = typeof (GuidValueValidator))]
		public string GUID
		{
			get { return _guid; }
			set
			{
				_guid = value;
				OnChanged(true);
			}
		}

		[Property(DisplayName = "Prop_View", Category = "Prop_Identification",
			Description = "Prop_RegisterObjectViewDescription", TypeConverter = typeof(ViewTypeConverter), Editor = typeof(DictionaryValueEditor), Order = 20)]
		public View View
		{
			get { return m_View; }
			set
			{
				m_View = value;
				OnChanged(true);
			}
		}

		public override void WriteXml(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("ENUMERATIONELEMENT");
			xmlWriter.WriteAttributeString("ID", Id);
			// Only Text and Dictionary views produce an attribute; other view types write none.
			if (this.View.Type == ViewType.Text)
				xmlWriter.WriteAttributeString("TEXT", View.Value);
			if (this.View.Type == ViewType.Dictionary)
				xmlWriter.WriteAttributeString("DICT", View.Value);
			xmlWriter.WriteAttributeString("GUID", GUID);
			foreach (ConfigurationNode node in Nodes)
				node.WriteXml(xmlWriter);
			xmlWriter.WriteEndElement();
		}

		public object Clone()
		{
			return new EnumerationElement(Id, GUID);
		}

		public static EnumerationElement Create()
		{
			// Each call assigns a new GUID, and no Id is set here.
			return new EnumerationElement {GUID = Guid.NewGuid().ToString()};
		}
	}
}
