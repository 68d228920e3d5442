/*
 * Describes one catalog node of the configuration tree and how it is built, edited and saved.
 * Create assembles the standard subtree: an element group holding a head, a table group and a form
 * group, then a grouping group and a print-form group. It also adds the "ElementForm" and
 * "ListForm" forms, which the ElementForm and ListForm properties later find again by walking
 * child ids. Property setters report edits through the inherited OnChanged; only a GUID change
 * asks the owning document for a database update. WriteXml emits one CATALOG element that holds
 * the identity attributes, then every child node, then the index definitions.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using System.Windows.Forms;
using Configurator.Configuration.Design;
using Configurator.Utils;
using System.Collections.Generic;
using Configurator.UI.Utils;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Forms;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;
using Configurator.UI.Components.PropertyGridEx.Validators;

namespace Configurator.Configuration
{
    /// <summary>
    /// Описание справочника
    /// </summary>
    public class Catalog : ConfigurationNode, IPropertyHelpBase, INodeWithIndexes, IUniquelyIdentified
    {
        /// <summary>
        /// Инициализация свойств класса
        /// </summary>
        public Catalog()
            : base()
        {
            // TableNumber starts at 1 here, and Create raises it to 2 before returning.
            TableNumber = 1;
            // Image index 5 is what GetTreeNode puts on this catalog's tree item.
            m_ImgIndex = 5;
			// The indexes collection gets this catalog as its owner, is never replaced, and backs
			// both Indexes and the index part of WriteXml.
			_indexes = new IndexesCollection(this);
        }

        private string m_Comment = "";
        /// <summary>
        /// Комментарий
        /// </summary>
        [Property(
            DisplayName = "Prop_Comment", 
            Category = "Prop_Identification", 
            Description = "Prop_CommentDescription",
            Editor = typeof(MultilineStringEditor),
			HelpTopicPath = "Comment"
            )]
        public string Comment
        {
            get { return m_Comment; }
            set 
            {
                // Calls OnChanged without the database flag, so a comment edit only raises
                // Changed.
                m_Comment = value;
                OnChanged();
            }
        }

        /// <summary>
        /// Номер справочника (представление)
        /// </summary>
        public int CatalogNumber { get; set; }

        /// <summary>
        /// Номер таблицы справочника (таблица)
        /// </summary>
        public int TableNumber { get; set; }

        private int m_GroupingNumber = 1;
        /// <summary>
        /// Номер подсправочника (заполняется при добавлении справочника)
        /// </summary>
        public int GroupingNumber
        {
            get
            {
                return m_GroupingNumber;
            }
            set
            {
                // Unlike the other setters, this one raises no Changed event.
                m_GroupingNumber = value;
            }
        }

        /// <summary>
        /// A fresh View per catalog; WriteXml emits TEXT or DICT from it depending on View.Type,
        /// and neither attribute for any other type.
        /// </summary>
        private View m_View = new View();
        /// <summary>
        /// Список выбора справочника
        /// </summary>
        [Property(
            DisplayName = "Prop_View",
            Category = "Prop_Identification",
            Description = "Prop_RegisterObjectViewDescription",
            TypeConverter = typeof(ViewTypeConverter),
            Editor = typeof(DictionaryValueEditor),
            Order = 20,
			HelpTopicPath = "View")]
        public View View
        {
            get
            {
                return m_View;
            }
            set
            {
                m_View = value;
                OnChanged();
            }
        }

        private string m_Guid;
        /// <summary>
        /// GUID справочника
        /// </summary>
        [Property(
            DisplayName = "Prop_Guid", 
            Category = "Prop_Identification", 
            Description = "Prop_RegisterObjectGuidDescription", 
            ValueValidator = typeof(GuidValueValidator),
            Order = 10,
			HelpTopicPath = "Guid")]
        public string GUID
        {
            get { return m_Guid; }
            set 
            {
                m_Guid = value;
                // Passing true means that, while ConfigurationDocument.State is Working and a
                // parent ConfigurationDocument is found, the document is told a database update is
                // needed.
                OnChanged(true);
            }
        }

        /// <summary>
        /// Перегрузка метода получения узла дерева
        /// </summary>
        /// <returns></returns>
        public override TreeNode GetTreeNode()
        {
            return base.GetTreeNode();
        }

        /// <summary>
        /// Запись объекта в XML-документ
        /// </summary>
        public override void WriteXml(XmlWriter xmlWriter)
        {
            // Attributes are written in a fixed order before any child element, as XmlWriter
            // requires attributes to precede child content.
            xmlWriter.WriteStartElement("CATALOG");
            xmlWriter.WriteAttributeString("ID", m_Id);

            xmlWriter.WriteAttributeString("CATNUM", CatalogNumber.ToString());
            xmlWriter.WriteAttributeString("TABLENUM", TableNumber.ToString());
            xmlWriter.WriteAttributeString("GROUPINGNUM", GroupingNumber.ToString());
            xmlWriter.WriteAttributeString("GUID", GUID);

            if (View.Type == ViewType.Text)
            {
                xmlWriter.WriteAttributeString("TEXT", this.View.Value);
            }
            else if (View.Type == ViewType.Dictionary)
            {
                xmlWriter.WriteAttributeString("DICT", this.View.Value);
            }

            xmlWriter.WriteAttributeString("COMMENT", m_Comment);

            // Each child is cast to ConfigurationNode, so a child of another INode type would
            // throw InvalidCastException here.
            foreach (INode n in Nodes)
                ((ConfigurationNode)n).WriteXml(xmlWriter);

			// Indexes are written after the child nodes and before the element is closed, so they
			// stay inside CATALOG.
			_indexes.WriteXml(xmlWriter);

            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Свойство доступа к форме элемента
        /// </summary>
        public ConfigurationElementForm ElementForm
        {
            get
            {
                // Walks child ids "Elements", then "Forms", then "ElementForm", and casts the
                // result; this matches the subtree and form ids that Create builds.
                return (ConfigurationElementForm)this["Elements"]["Forms"]["ElementForm"];
            }
        }

        /// <summary>
        /// Свойство доступа к форме списка
        /// </summary>
        public ConfigurationElementForm ListForm
        {
            get 
            {
                return (ConfigurationElementForm)this["Elements"]["Forms"]["ListForm"];
            }
        }


		/// <summary>
		/// Реализация создание нового справочника
		/// </summary>
		/// <param name="catalogNumber"></param>
		/// <returns></returns>
		public static Catalog Create(int catalogNumber)
		{
			// Every call gets a new GUID; CatalogNumber also feeds the head id, for example
			// catalog 3 gives "CH03" and catalog 12 gives "CH012".
			var result = new Catalog() { CatalogNumber = catalogNumber, GUID = System.Guid.NewGuid().ToString() };

			var catalogElementsGroup = new Group(GroupType.CatalogElements);
			result.Nodes.Add(catalogElementsGroup);

			//Свойства
			catalogElementsGroup.Nodes.Add(
				new ElementHead("CH0" + result.CatalogNumber));

            //Таблицы
            catalogElementsGroup.Nodes.Add(new ElementTableGroup());            

            //Формы
            catalogElementsGroup.Nodes.Add(new ElementFormGroup());            

            // GetGroupings later reaches this group through the child id "Groupings".
            result.Nodes.Add(new CatalogGroupingGroup());
            result.Nodes.Add(new PrintFormGroup());           

            // The ids "ListForm" and "ElementForm" are the keys the ListForm and ElementForm
            // properties look up; the tree text is swapped for a localized label.
            var formList = new ConfigurationElementForm("ListForm");
            formList.TreeNode.Text = ConfigurationTreeLanguage.GetCurrentLanguage().CatalogListForm;

            var formEle = new ConfigurationElementForm("ElementForm");
            formEle.TreeNode.Text = ConfigurationTreeLanguage.GetCurrentLanguage().CatalogElementForm;

            // Moves TableNumber from its constructor value 1 to 2.
            result.TableNumber++;
            // Both forms go into the group reached by id "Forms", the element form first and the
            // list form second.
            catalogElementsGroup["Forms"].Nodes.Add(formEle);
            catalogElementsGroup["Forms"].Nodes.Add(formList);

			return result;
		}

		#region IPropertyHelpBase Members

		public string PropertyHelpBasePath { get { return "Configurator.ConfigurationTree.Catalogs"; } }

		#endregion

		#region INodeWithIndexes

		private readonly IndexesCollection _indexes;

		public IEnumerable<Index> Indexes
		{
			// ToArray returns a copy, so callers can iterate while the collection itself changes.
			get { return _indexes.ToArray(); }
			set { _indexes.UpdateCollection(value); }
		}

		public IEnumerable<ConfigurationNode> GetAvailableIndexItems(bool withGroupings = true)
		{
			return _indexes.GetAvailableIndexItems(withGroupings);
		}

        public IEnumerable<ConfigurationNode> GetGroupings()
        {
            // Every child of "Groupings" is cast to ConfigurationNode, and the cast throws if one
            // is not.
            return this["Groupings"].Nodes.Cast<ConfigurationNode>();
        }
		#endregion
	}
}
