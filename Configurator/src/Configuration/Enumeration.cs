/*
 * Configuration node for an enumeration. It carries a comment, a GUID and a view, and writes
 * itself with its child nodes as one ENUMERATION element. Create gives an instance with a fresh
 * GUID, while the parameterless constructor leaves GUID null.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;
using Configurator.UI.Components.PropertyGridEx.Validators;
using Configurator.UI.Utils;

namespace Configurator.Configuration
{
	public class Enumeration : ConfigurationNode, ICloneable, IPropertyHelpBase, IUniquelyIdentified
	{
		public Enumeration()
		{
			m_ImgIndex = 25;
		}

		private string m_Comment = "";
		private string _guid;
		private View m_View = new View();

		[Property(DisplayName = "Prop_Comment", Category = "Prop_Identification",
			Description = "Prop_CommentDescription", Editor = typeof (MultilineStringEditor), HelpTopicPath = "Comment")]
		public string Comment
		{
			get { return m_Comment; }
			set
			{
				// Comment edits call OnChanged(false), while GUID and View edits pass true.
				m_Comment = value;
				OnChanged(false);
			}
		}

		[Property(DisplayName = "Prop_Guid", Category = "Prop_Identification",
			Description = "Prop_RegisterObjectGuidDescription", ValueValidator = typeof(GuidValueValidator), Order = 10, HelpTopicPath = "Guid")]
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
			Description = "Prop_RegisterObjectViewDescription", TypeConverter = typeof(ViewTypeConverter), Editor = typeof(DictionaryValueEditor), Order = 20, HelpTopicPath = "View")]
		public View View
		{
			get { return m_View; }
			set
			{
				m_View = value;
				OnChanged(true);
			}
		}

		public override TreeNode GetTreeNode()
		{
			return base.GetTreeNode();
		}

		public override void WriteXml(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("ENUMERATION");
			xmlWriter.WriteAttributeString("ID", Id);
			// TEXT or DICT is written only for those two view types; any other type writes neither
			// attribute.
			if (m_View.Type == ViewType.Text)
				xmlWriter.WriteAttributeString("TEXT", View.Value);
			if (m_View.Type == ViewType.Dictionary)
				xmlWriter.WriteAttributeString("DICT", View.Value);
			xmlWriter.WriteAttributeString("COMMENT", Comment);
			xmlWriter.WriteAttributeString("GUID", GUID);
			// Child nodes are written nested inside ENUMERATION, after all its attributes, as
			// XmlWriter requires.
			foreach (ConfigurationNode node in Nodes)
				node.WriteXml(xmlWriter);
			xmlWriter.WriteEndElement();
		}

		public object Clone()
		{
			return new Enumeration();
		}

		public static Enumeration Create()
		{
			// The object initializer goes through the GUID setter, so the new node is already
			// marked changed with OnChanged(true).
			return new Enumeration {GUID = Guid.NewGuid().ToString()};
		}

		#region IPropertyBase implementation

		public string PropertyHelpBasePath
		{
			get { return "Configurator.ConfigurationTree.Enumeration"; }
		}

		#endregion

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
