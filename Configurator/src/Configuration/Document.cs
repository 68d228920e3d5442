using System;
using System.Xml;
using System.Xml.Serialization;

using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.Validators;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;
using System.Windows.Forms;  
using System.Collections.Generic;
using System.Linq;
using Configurator.UI.Utils;
namespace Configurator.Configuration
{
	/// <summary>
	/// Describes a document in the configuration tree. Create builds its standard children: a head,
	/// a table group, a form group with list and document forms, and a print form group. It also
	/// adds a DocNumber requisite to the head. The document owns an index collection, and the
	/// Indexes property reads and replaces it. WriteXml writes DOCUMENT with its attributes, then
	/// the children inside ELEMENTS, then the indexes. ListForm, DocumentForm and ApplySettings
	/// find the two forms by name under "Forms".
	/// </summary>
	public class Document : ConfigurationNode, IPropertyHelpBase, INodeWithIndexes, IUniquelyIdentified
	{
	    private readonly IndexesCollection _indexes;
	    [XmlAttribute]
		public int DocumentNumber
		{
			get;
			set; 
		}
		public int TableNumber
		{
			get;
			set; 
		}

		/// <summary>
		/// Комментарий
		/// </summary>
		private string m_Comment = "";

		/// <summary>
		/// Комментарий
		/// </summary>
		[Property(DisplayName = "Prop_Comment",
			Category = "Prop_Identification",
			Description = "Prop_CommentDescription",
			Editor = typeof(MultilineStringEditor),
			HelpTopicPath = "Comment")]
		public string Comment
		{
			get { return m_Comment; }
			set { m_Comment = value; OnChanged(false); }
		}

		/// <summary>
		/// Представление
		/// </summary>
		private View m_View = new View();

		/// <summary>
		/// Представление
		/// </summary>
		[Property(DisplayName = "Prop_View",
			Category = "Prop_Identification",
			Description = "Prop_RegisterObjectViewDescription",
			TypeConverter = typeof(ViewTypeConverter),
			Editor = typeof(DictionaryValueEditor),
			Order = 20,
			HelpTopicPath = "View")]
		public View View
		{
			get { return m_View; }
			// Unlike Constant.View, this setter passes false to OnChanged.
			set { m_View = value; OnChanged(false); }
		}

		/// <summary>
		/// конструктор
		/// </summary>
		public Document()
		{

            m_ImgIndex = 9;
            // The index collection is created once, with this document as its owner, and is never
            // replaced. The Indexes setter updates it in place.
            _indexes = new IndexesCollection(this);
		}
		public override TreeNode GetTreeNode()
		{
            return base.GetTreeNode();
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

		/// <summary>
		/// функция записывает в xml файл
		/// </summary>
		/// <param name="xmlWriter">объект для записи</param>
		public override void WriteXml(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("DOCUMENT");
			xmlWriter.WriteAttributeString("ID", m_Id);
			xmlWriter.WriteAttributeString("DOCNUM", DocumentNumber.ToString()); 
			xmlWriter.WriteAttributeString("TABLENUM", TableNumber.ToString());
			// Writing can change the document: if it has no GUID, one is created here, and the
			// GUID setter raises OnChanged(true).
			if (string.IsNullOrEmpty(GUID))
				GUID = Guid.NewGuid().ToString();
			xmlWriter.WriteAttributeString("GUID", GUID);
			if (m_View.Type == ViewType.Text)
				xmlWriter.WriteAttributeString("TEXT", View.Value);
			else if (m_View.Type == ViewType.Dictionary)
				xmlWriter.WriteAttributeString("DICT", View.Value);
			xmlWriter.WriteAttributeString("COMMENT", m_Comment);

			//запись узлов
			xmlWriter.WriteStartElement("ELEMENTS");
			foreach (INode node in Nodes)
			{
                ((ConfigurationNode)node).WriteXml(xmlWriter);
			}
			xmlWriter.WriteEndElement();
		    _indexes.WriteXml(xmlWriter);
		    xmlWriter.WriteEndElement();
		}

		public ConfigurationElementForm ListForm
		{
			get
			{
				// Looks up the "Forms" child and then the "ListForm" node that Create adds under
				// it. The cast throws if that node has another type.
				return (ConfigurationElementForm)this["Forms"]["ListForm"];
			}
		}
		public ConfigurationElementForm DocumentForm
		{
			get
			{
				return (ConfigurationElementForm)this["Forms"]["DocumentForm"];
			}
		}

		public static Document Create(int documentNumber)
		{
			Document doc = new Document();
			doc.DocumentNumber = documentNumber;
			doc.GUID = Guid.NewGuid().ToString();
			// The head's table name is "DH0" followed by the number, so 5 gives "DH05" and 12
			// gives "DH012".
			doc.Nodes.Add(new ElementHead("DH0" + doc.DocumentNumber));
            doc.Nodes.Add(new ElementTableGroup());
            doc.Nodes.Add(new ElementFormGroup());
            doc.Nodes.Add(new PrintFormGroup());
			var docNumCode = new CodeRequisite(true)
			{
			    Id = "DocNumber",
				Type = "String",
                ColumnName = "DocNumber",
			};
			// owner is the same object as doc, so a new document's TableNumber goes from 0 to 1.
			Document owner = doc;
			owner.TableNumber++;

			var listForm = new ConfigurationElementForm("ListForm");
			listForm.TreeNode.Text = ConfigurationTreeLanguage.GetCurrentLanguage().DocumentListForm;

			var documentForm = new ConfigurationElementForm("DocumentForm");
			documentForm.TreeNode.Text = ConfigurationTreeLanguage.GetCurrentLanguage().DocumentForm;
			
			// doc["Head"] finds the ElementHead added above, because its Id always returns "Head".
			// Each form's tree label is set before the form is attached.
			doc["Head"].Nodes.Add(docNumCode);
			doc["Forms"].Nodes.Add(listForm);
			doc["Forms"].Nodes.Add(documentForm);
			return doc;
		}

		#region IPropertyHelpBase Members

		public string PropertyHelpBasePath { get { return "Configurator.ConfigurationTree.Documents"; } }
		#endregion

		/// <summary>
		/// Применяет установленные свойства к объекту
		/// Метод необходимо перекрывать в дочерних классах
		/// </summary>
		protected override void ApplySettings()
		{
			// The as casts mean a form node of another type is skipped instead of throwing. Each
			// form that is found gets its Text copied into its tree label.
			var lf = Nodes["Forms"]["ListForm"] as ConfigurationElementForm;
			if (lf != null) lf.TreeNode.Text = lf.Text;

			
			var df = Nodes["Forms"]["DocumentForm"] as ConfigurationElementForm;
			if (df != null) df.TreeNode.Text = df.Text;
		}


        #region Реализация интерфейса INodeWithIndexes

        public IEnumerable<Index> Indexes
        {
            // Returns an array copy, so changes to the result do not reach the collection.
            get { return _indexes.ToArray(); }
            set { _indexes.UpdateCollection(value); }
        }

        public IEnumerable<ConfigurationNode> GetAvailableIndexItems(bool withGroupings = true)
        {
            return _indexes.GetAvailableIndexItems(true);
        }
        #endregion
	}
}
