/*
 * A requisite with a fixed role: its type starts as "String", its column is always "Name", and its
 * id is chosen from the syntax language in the current settings. It overrides Id, Type and
 * ColumnName only to give them different property-grid attributes, including a read-only id and
 * column. WriteXml writes a NAME element with a fixed set of attributes.
 */
using System.Xml;
using Configurator.Utils;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;
using Configurator.UI.Components.PropertyGridEx.CustomTypeEditors;
using Configurator.UI.Components.PropertyGridEx.Validators;

namespace Configurator.Configuration
{
    /// <summary>
    /// Реквизит таблицы <see cref="Table"/>
    /// </summary>
    public class NameRequisite : Requisite
    {        
        public const string RussianId = "Наименование";
        public const string EnglishId = "Name";

        /// <summary>
        /// Создает свойство
        /// </summary>
        public NameRequisite()
            : base()
        {
            m_ImgIndex = 23;
            Type = "String";

            if (!string.IsNullOrEmpty(m_Id))
            {
                this.Id = m_Id;
            }
            else if (Settings.Current != null)
            {
                switch (Settings.Current.SyntaxLanguage)
                {
                    case Utils.SyntaxLanguage.Russian:
                        this.Id = RussianId;
                        break;
                    case Utils.SyntaxLanguage.English:
                    default:
                        this.Id = EnglishId;
                        break;
                }
            }
            else
            {
                this.Id = EnglishId;
            }
             
            // The column name stays "Name" whatever the language. It goes through the hiding
            // ColumnName setter, which requests a database update only if the value changed.
            ColumnName = EnglishId;
        }

        #region Свойства

        /// <summary>
        /// Наименование реквизита
        /// </summary>
        [Property(
             DisplayName = "Prop_Name",
             Required = true, EmptyValue = "",
             Category = "Prop_Identification",
             Description = "Prop_ConfigurationNodeIdDescription",
             InputFilter = @"^\p{L}[\p{L}0-9]*$",
             InputFilterMessage = "FMsg_InvalidIdentifier",
             ReadOnly = true,
             Order = 1)]
        public override string Id
        {
            get
            {
                // Reads and writes go straight to the base property; the override exists only to
                // attach the read-only attribute.
                return base.Id;
            }
            set
            {
                base.Id = value;
            }
        }

        /// <summary>
        /// Тип реквизита
        /// </summary>
        [Property(
             DisplayName = "Prop_Type",
             Category = "Prop_Properties",
             Description = "Prop_RegisterObjectTypeDescription",
             Editor = typeof(StringRequisiteTypeEditor),
             TypeConverter = typeof(TypeNameConverter),
             Order = 30,
             Required = true)]
        public override string Type
        {
            // Behaves like the base Type property; only the editor in the attribute differs.
            get { return base.Type; }
            set
            {
                base.Type = value;
            }
        }

        /// <summary>
        /// Имя столбца в таблице и ID объекта
        /// </summary>
        [Property(
             DisplayName = "Prop_TableColumn",
             Category = "Prop_Identification",
             ReadOnly = true,
             Description = "Prop_TableColumnDescription",
             Order = 20)]
        public new string ColumnName
        {
            // "new" hides Requisite.ColumnName rather than overriding it, so code holding a
            // Requisite reference uses the base property. Both read and write the same
            // m_columnName field, so the value is the same either way.
            get { return m_columnName; }
            set
            {
                if (m_columnName != value)
                {
                    m_columnName = value;
                    OnChanged(true);
                }
            }
        }

        #endregion

        #region Методы

        /// <summary>
        /// Запись объекта в XML-документ
        /// </summary>
        /// <param name="xmlWriter">Используемый объект записи XML-документа</param>
        public override void WriteXml(XmlWriter xmlWriter)
        {
            // Unlike Requisite, LP is always the Length, whatever Type holds, and no view or tip
            // attributes are written. SORT is written as 0 or 1.
            xmlWriter.WriteStartElement("NAME");
            xmlWriter.WriteAttributeString("ID", m_Id);
            xmlWriter.WriteAttributeString("TYPE", Type);
            xmlWriter.WriteAttributeString("COLUMNNAME", ColumnName);
            xmlWriter.WriteAttributeString("LP", Length.ToString());
            xmlWriter.WriteAttributeString("SORT", System.Convert.ToInt32(EnabledFilter).ToString());
            xmlWriter.WriteEndElement();
        }

        protected override void ApplySettings()
        {
            base.ApplySettings();            
        }

        #endregion
    }
}
