using System;
using System.Xml;
using System.Windows.Forms;
using Configurator.Configuration.Design;
using Configurator.Utils;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;
using Configurator.UI.Components.PropertyGridEx.Validators;

namespace Configurator.Configuration
{
    /// <summary>
    /// Таблица, входящая в состав <see cref="Catalog"/>
    /// </summary>
    public class Table : RequisiteContainer, IUniquelyIdentified
    {
        /// <summary>
        /// Создает новую таблицу
        /// </summary>
        public Table()
            : base()
        {
            m_ImgIndex = 8;
        }

        /// <summary>
        /// Создает новую таблицу
        /// </summary>
        /// <param name="Id">Идентификатор таблицы</param>
        /// <param name="tableName">Имя таблицы</param>
        public Table(string Id, string tableName) : base(Id)
        {
            m_ImgIndex = 8;
            m_TableName = tableName;
        }

        #region Свойства

        /// <summary>
        /// Read-only in the grid; set by the constructor or by Create.
        /// </summary>
        private string m_TableName = "";
        /// <summary>
        /// Имя таблицы
        /// </summary>
        [Property(
            DisplayName = "Prop_TableName",
            Category = "Prop_Identification",
            ReadOnly = true,
            Description = "Описание...")]
        public string TableName
        {
            get { return m_TableName; }
            set
            {
                m_TableName = value;

                OnChanged();
            }
        }

        private string m_Comment = "";
        /// <summary>
        /// Комментарии
        /// </summary>
        [Property(
        DisplayName = "Prop_Comment",
            Category = "Prop_Identification",
            Description = "Prop_CommentDescription",
            Editor = typeof(MultilineStringEditor)
        )]
        public string Comment
        {
            get { return m_Comment; }
            set
            {
                m_Comment = value;

                OnChanged();
            }
        }

        private string m_Guid;
        /// <summary>
        /// Уникальный идентификатор таблицы
        /// </summary>
        [Property(
            DisplayName = "Prop_Guid", 
            Category = "Prop_Identification", 
            Description = "Prop_RegisterObjectGuidDescription", 
            ValueValidator = typeof(GuidValueValidator),
            Order = 10)]
        public string GUID
        {
            get { return m_Guid; }
            set 
            {
                m_Guid = value;

                // Unlike Catalog.GUID, changing this GUID does not request a database update.
                OnChanged();
            }
        }

        #endregion Свойства

        /// <summary>
        /// Представление объекта в виде строки
        /// </summary>
        public override string ToString()
        {
            return base.ToString() + ", " + Program.Language["TableName"] + m_TableName;
        }

        /// <summary>
        /// Перегрузка метода получения узла дерева
        /// </summary>
        public override TreeNode GetTreeNode()
        {
            return base.GetTreeNode();
        }

        /// <summary>
        /// Запись в файл конфигурации
        /// </summary>
        public override void WriteXml(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("TABLE");
            xmlWriter.WriteAttributeString("ID", this.Id);
            xmlWriter.WriteAttributeString("COMMENT", this.Comment);
            xmlWriter.WriteAttributeString("GUID", this.GUID);

            foreach (INode n in Nodes)
                ((ConfigurationNode)n).WriteXml(xmlWriter);

            xmlWriter.WriteEndElement();
        }

        public static Table Create(int tableNumber)
        {
            // For example number 3 gives table name "T03"; the id is left unset.
            return new Table
                            {
                                TableName = "T0" + tableNumber,
                                GUID = System.Guid.NewGuid().ToString()
                            };
        }
    }
}
