/*
 * Holds the requisites of a document head or a catalog element head and writes them as a HEAD
 * element. Its Id and Text are fixed, so parents can always find it under the name "Head". The
 * help topic depends on whether the nearest matching parent is a Document or a Catalog. Any change
 * to its children always asks for a database update.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

using System.Windows.Forms;

using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Utils;
using System.Collections.Generic;

namespace Configurator.Configuration
{
	/// <summary>
	/// Класс, описывающий бщие свойства шапки документа и элемента справочника
	/// </summary>
    public class ElementHead : RequisiteContainer, ISupportsContextHelp
	{
       
        /// <summary>
        /// Indexes is a plain auto-property with no initial value, so it stays null until it is
        /// assigned.
        /// </summary>
        public IEnumerable<Index> Indexes { get; set; }
		public ElementHead()
		{
            m_ImgIndex = 10;
		}

        /// <summary>
        /// The head cannot be deleted from the tree.
        /// </summary>
        public override bool CanDelete
        {
            get { return false; }
        }
        /// <summary>
        /// Конструктор
        /// </summary>
		/// <param name="tablename">Имя таблицы</param>
		public ElementHead(string tablename)
		{
           
            m_ImgIndex = 10;
			// The parameterless constructor leaves TableName as an empty string.
			m_TableName = tablename; 
		}

		private string m_TableName = "";
		/// <summary>
		/// Имя таблицы
		/// </summary>
		[XmlAttribute]
		public string TableName
		{
			get { return m_TableName; }
			set { m_TableName = value; OnChanged(true); }
		}
		
        /// <summary>
        /// Id ignores the stored m_Id and always returns "Head". Document.Create relies on this to
        /// find the node by name.
        /// </summary>
        public override string Id
        {
            get
            {

               
                    return "Head";
                
            }
        }

        public override string Text
        {
            get
            {
               
                    return ConfigurationTreeLanguage.GetCurrentLanguage().ElementHead;
                
            }
        }
		
		/// <summary>
		/// Возвращает дочерний узел
		/// </summary>
		/// <returns>Дочерний узел</returns>
		public override TreeNode GetTreeNode()
		{
			var node = base.GetTreeNode();
			node.Text = ConfigurationTreeLanguage.GetCurrentLanguage().ElementHead;
			return node;
		}
		public override void WriteXml(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("HEAD");

			// The ID attribute is written from the m_Id field, not from the overridden Id, so it
			// can differ from "Head".
			xmlWriter.WriteAttributeString("ID", m_Id);
			xmlWriter.WriteAttributeString("TABLENAME", m_TableName);
			xmlWriter.WriteAttributeString("REQUISITENUM", RequisiteNum.ToString());
            //запись узлов
			foreach (INode node in Nodes)
			{
                ((ConfigurationNode)node).WriteXml(xmlWriter);
			}
            
			xmlWriter.WriteEndElement();
		}
        public HelpCommand GetCommand()
        {
            // Document is checked before Catalog. A head under a Document gets the "DocumentHead"
            // topic, and a head under neither gets null.
            if (NodeUtilities.FindParent<Document>(this, false) != null)
            {
                return HelpCommand.CreateTopicCommand("DocumentHead");
            }
            if (NodeUtilities.FindParent<Catalog>(this, false) != null)
            {
                return HelpCommand.CreateTopicCommand("ElementHead");
            }
            return null;
        }
        protected override void OnChildrenCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e, bool requireDbUpdate = false)
        {
            // Always passes true for requireDbUpdate, whatever value the caller gave.
            base.OnChildrenCollectionChanged(e, true);
        }
		
    }
}
