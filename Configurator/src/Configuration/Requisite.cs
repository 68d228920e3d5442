/*
 * Describes one attribute (column) of a table: its type, column name, length or precision, sign
 * and date-format flags, display view and tip text. Almost every setter raises Changed with the
 * database-update flag; View and TipText raise it without the flag. WriteXmlContent writes the
 * attributes, with the LP value chosen by Type, and WriteXml wraps them in an ATTR element. Create
 * makes a String requisite with a numbered column name.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Windows.Forms;
using Configurator.Configuration.Design;
using Configurator.Utils;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;
using Configurator.UI.Components.PropertyGridEx.CustomTypeEditors;
using Configurator.UI.Components.PropertyGridEx.Validators;

namespace Configurator.Configuration
{
    /// <summary>
    /// Класс описывает реквизит таблицы
    /// </summary>
    public class Requisite : ConfigurationNode, ICloneable
    {
        /// <summary>
        /// Инициализация свойств класса
        /// </summary>
        public Requisite()
            : base()
        {
            // Image index 6 is this node's tree icon.
            m_ImgIndex = 6;            
        }
        
        #region Properties

        /// <summary>
        /// New requisites start with a length of 16.
        /// </summary>
        private const int DEFAULT_LENGTH = 16;
        private string m_Type;
        /// <summary>
        /// Тип реквизита
        /// </summary>
        [Property(
             DisplayName = "Prop_Type",
             Category = "Prop_Properties",
             Description = "Prop_RegisterObjectTypeDescription",
             Editor = typeof(NodeTypeEditor),
             TypeConverter = typeof(TypeNameConverter),
             Order = 30,
             Required = true)]
        public virtual string Type
        {
            get { return m_Type; }
            set
            {
                m_Type = value;

                // Changing the type requests a database update even when the new value equals the
                // old one.
                OnChanged(true);
            }
        }

        protected string m_columnName;
        /// <summary>
        /// Имя столбца в таблице и ID объекта
        /// </summary>
        [Property(
             DisplayName = "Prop_TableColumn",
             Category = "Prop_Identification",
             ValueValidator = typeof(ColumnNameValidator),
             InputFilter = @"^[A-Za-z]+\w*",
             Description = "Prop_TableColumnDescription",
             Order = 20)]
        public string ColumnName
        {
            get { return m_columnName; }
            set 
            {
                // Only this setter skips the notification when the value is unchanged.
                if (m_columnName != value)
                {
                    m_columnName = value;
                    OnChanged(true);
                }
            }
        }

        private bool _enabledFilter;
        /// <summary>
        /// Включить сортировку по этому реквизиту
        /// </summary>
        [Property(
             DisplayName = "Prop_Sorting",
             Category = "Prop_Properties",
             TypeConverter = typeof(BooleanTypeConverter),
             Description = "Prop_RequisiteSortingDescription")]
        public virtual bool EnabledFilter
        {
            get { return _enabledFilter; }
            set
            {
                _enabledFilter = value;

                OnChanged(true);
            }
        }

        private int m_Length = DEFAULT_LENGTH;
        /// <summary>
        /// Длина содержимого реквизита
        /// </summary>
        [Property(
            DisplayName = "Prop_Length",
            Category = "Prop_Properties",
            TypeConverter = typeof(NumberTypeConverter),
            InputFilter = @"^\d*$",
            Description = "Prop_LengthStringDescription",
            InputFilterMessage = "FMsg_InvalidNumber",
            FilterValues = new object[] { "String" },
            FilterProperty = "Type",
            ValueValidator = typeof(NumberValueValidator),
            ValueValidatorParams = new object[] { 1, 1023 })]
        public int Length
        {
            get { return m_Length; }
            set
            {
                // The setter itself does no range check; any int is stored.
                m_Length = value;
                OnChanged(true);
            }
        }

        private int m_prescision;
        /// <summary>
        /// Длина дробной части
        /// </summary>
        [Property(
            DisplayName = "Prop_Precision",
            Category = "Prop_Properties",
            TypeConverter = typeof(NumberTypeConverter),
            InputFilter = @"^\d*$",
            InputFilterMessage = "FMsg_InvalidNumber",
            Description = "Prop_PrecisionDescription",
            FilterProperty = "Type",
            FilterValues = new object[] { "Number" }
            )]
        public int Precision
        {
            get { return m_prescision; }
            set
            {
                // Written to XML, as LP, only when Type is "Number".
                m_prescision = value;
                OnChanged(true);
            }
        }

        /// <summary>
        /// Defaults to true and is written to XML as 1 or 0, only for the "Number" type.
        /// </summary>
        private bool m_allowNegative = true;
        /// <summary>
        /// Разрешить отрицательные числа
        /// </summary>
        [Property(
            DisplayName = "Prop_Sign",
            Category = "Prop_Properties",
            Description = "Prop_AllowNegativeDescription",
            FilterProperty = "Type",
            TypeConverter = typeof(BooleanTypeConverter),
            FilterValues = new object[] { "Number" }
            )]
        public bool AllowNegative
        {
            get
            {
                return m_allowNegative;
            }
            set
            {
                m_allowNegative = value;
                OnChanged(true);
            }
        }

        private View m_View = new View();
        /// <summary>
        /// Выражение для отображения значения реквизита
        /// </summary>
        [Property(
                DisplayName = "Prop_View",
                Category = "Prop_Identification",
                Description = "Prop_RegisterObjectViewDescription",
                TypeConverter = typeof(ViewTypeConverter),
                Editor = typeof(DictionaryValueEditor),
                Order = 20)]
        public View View
        {
            get { return m_View; }
            set
            {
                // View and TipText changes call OnChanged without the flag, so they never mark the
                // database as needing an update.
                m_View = value;
                this.OnChanged();
            }
        }

        private string m_tipText;
        /// <summary>
        /// Подсказка реквизита
        /// </summary>
        [Property(
            DisplayName = "Prop_Tip",
            Category = "Prop_FormControls")]
        public string TipText
        {
            get { return m_tipText; }
            set
            {
                m_tipText = value;
                this.OnChanged();
            }
        }

        /* Позиция свойства для даты и времени (Flags)*/

        private bool m_fullYear;

        [Property(Category = "Prop_Properties", DisplayName = "Prop_FormatYear",
             Description = "Prop_FormatYearDescription",            
             TypeConverter = typeof(FormatYearConverter),
             FilterProperty = "Type", FilterValues = new object[] { "DateTime" })]
        public virtual bool FullYear
        {
            get { return m_fullYear; }
            set
            {
                m_fullYear = value;

                OnChanged(true);
            }
        }

        private bool m_showTime;

        [Property(Category = "Prop_Properties", DisplayName = "Prop_ShowTime", Description = "Prop_ShowTimeDescription",
            TypeConverter = typeof(BooleanTypeConverter),
            FilterProperty = "Type", FilterValues = new object[] { "DateTime" })]
                public virtual bool ShowTime
        {
            get { return m_showTime; }
            set
            {   
                m_showTime = value;
                OnChanged(true);
            }
        }

        public int LPForDatetime
        {
            get
            {
                // Packs the two date flags into one number: full year adds 2 and show time adds 1,
                // so 0 is neither, 1 is time only, 2 is full year only and 3 is both.
                int value = 0;

                if (FullYear)
                    value = 2;

                if (ShowTime)
                    value++;

                return value;
            }
            set 
            {
                // Decodes the number, setting ShowTime first and FullYear second, and each step
                // raises its own database-flagged Changed. For example, 3 sets both flags to true.
                // 5 sets ShowTime to true but FullYear to false, because 5 / 2 is 2.
                ShowTime = (value % 2 == 1);
                FullYear = (value / 2 == 1);
            }
        }

        #endregion

        /// <summary>
        /// Строковое представление реквизита
        /// </summary>
        /// <returns>Строковое представление реквизита</returns>
        public override string ToString()
        {
            // Adds the type, the column name and the sorting flag, each after a localized label,
            // to the base text.
            return base.ToString() +
                   string.Format(", {0} \"{1}\", {2} \"{3}\", {4} \"{5}\"",
                                 Program.Language["Prop_Type"], Type,
                                 Program.Language["Prop_TableColumn"], ColumnName,
                                 Program.Language["Prop_Sorting"], (_enabledFilter) ? Program.Language["PropValue_True"] : Program.Language["PropValue_False"]);
        }

        protected void WriteXmlContent(XmlWriter xmlWriter)
        {
            xmlWriter.WriteAttributeString("ID", this.Id);
            xmlWriter.WriteAttributeString("TYPE", this.Type);
            xmlWriter.WriteAttributeString("COLUMNNAME", this.ColumnName);
            // Type is compared exactly and case-sensitively. LP carries Length for "String",
            // Precision for "Number" (with ALLOWNEGATIVE added), and the packed date flags for
            // "DateTime"; other types get no LP.
            if (m_Type == "String")
                xmlWriter.WriteAttributeString("LP", this.Length.ToString());
            else if (m_Type == "Number")
            {
                xmlWriter.WriteAttributeString("LP", this.Precision.ToString());
                xmlWriter.WriteAttributeString("ALLOWNEGATIVE", Convert.ToInt32(this.AllowNegative).ToString());
            }
            else if (m_Type == "DateTime")
            {
                xmlWriter.WriteAttributeString("LP", this.LPForDatetime.ToString());
            }
            xmlWriter.WriteAttributeString("SORT", Convert.ToInt32(this.EnabledFilter).ToString());
            // The same text-or-dictionary rule as for catalogs: exactly one of TEXT or DICT, or
            // neither.
            if (View.Type == ViewType.Text)
            {
                xmlWriter.WriteAttributeString("TEXT", this.View.Value);
            }
            else if (View.Type == ViewType.Dictionary)
            {
                xmlWriter.WriteAttributeString("DICT", this.View.Value);
            }
            xmlWriter.WriteAttributeString("TIPTEXT", this.TipText);
        }

        /// <summary>
        /// Запись объекта в XML-документ
        /// </summary>
        public override void WriteXml(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("ATTR");
            // The attribute writing sits in a separate protected method so it can be reused inside
            // another element name.
            WriteXmlContent(xmlWriter);
            xmlWriter.WriteEndElement();
        }
        
        #region ICloneable

        public object Clone()
        {
            return new Requisite();
        }

        #endregion
        
        public static Requisite Create(int RequisiteNumber)
        {
            // The column name is "A0" followed by the number, for example 7 gives "A07" and 12
            // gives "A012". The length keeps its default of 16.
            return new Requisite
                             {
                                 ColumnName = "A0" + RequisiteNumber,
                                 Type = "String"
                             };
        }
    }
}
