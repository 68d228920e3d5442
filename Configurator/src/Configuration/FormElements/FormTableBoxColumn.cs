/*
 * Models one column of a table box. Its settings are where its cell sits (header or data), its
 * bound data and check data, its text format, multiline and vertical alignment, plus a free-form
 * Type string. Each property-grid setting raises a property-change notification when set. WriteXml
 * writes a COLUMN element whose layout attributes are fixed values and whose other attributes come
 * from these properties. Equals compares View, Location, Multiline, Data, CheckData,
 * VerticalAlignment and Type on top of base equality.
 */
using System;
using Configurator.Configuration.Design;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;
using Configurator.UI.Components.PropertyGridEx.CustomTypeEditors;

namespace Configurator.Configuration.FormElements
{
    /// <summary>
    /// Колонка FormTableBox 
    /// </summary>
    [Serializable]
    class FormTableBoxColumn: FormBaseColumn
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="id">Уникальное ID</param>
        public FormTableBoxColumn(string id) : base(id)
        {
        }

        /// <summary>
        /// Тип колонки
        /// </summary>
        public string Type { get; set; }

        private TableBoxColumnLocation _location;
        /// <summary>
        /// Положение ячейки(шапка/данные)
        /// </summary>
        [Property(DisplayName = "Prop_ColumnLocation", Category = "Prop_Properties", TypeConverter = typeof(EnumTypeConverter))]
        public TableBoxColumnLocation Location
        {
            get { return _location; }
            set 
            { 
                _location = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Location"));
            }
        }

        /// <summary>
        /// Null until set; WriteXml passes the value to FORMAT exactly as stored.
        /// </summary>
        private string _format;
        /// <summary>
        /// Формат содержимого колонки
        /// </summary>
        [Property(DisplayName = "Prop_Category_Format", Category = "Prop_Properties", Editor = typeof(FormatStringEditor))]
        public string Format
        {
            get { return _format; }
            set 
            { 
                _format = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Format"));
            }
        }

        private string _data;
        /// <summary>
        /// Привязанное свойство
        /// </summary>
        [Property(DisplayName = "Prop_GridBoxData", Category = "Prop_Properties")]
        public string Data
        {
            get { return _data; }
            set
            {
                _data = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Data"));
            }
        }

        private bool _multiline;
        /// <summary>
        /// Возвращает или задает значение, указывающее будет ли многострочным содержимое ячейки
        /// </summary>
        [Property(DisplayName = "Prop_GridBoxMultiline", Category = "Prop_Properties", TypeConverter = typeof(BooleanTypeConverter))]
        public bool Multiline
        {
            get { return _multiline; }
            set
            {
                _multiline = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Multiline"));
            }
        }

        /// <summary>
        /// Holds the name of a bound property; nothing here checks that such a property exists.
        /// </summary>
        private string _checkData;
        /// <summary>
        /// Привязанное свойство, в зависимости от которого изменяется цвет ячейки.
        /// </summary>
        [Property(DisplayName = "Prop_GridBoxCheckData", Category = "Prop_Properties")]
        public string CheckData
        {
            get { return _checkData; }
            set
            {
                _checkData = value;
                OnPropertyChanged(new PropertyChangedEventArgs("CheckData"));
            }
        }

        private VerticalAlignment _verticalAlignment;
        /// <summary>
        /// Возвращает или задает значение, показывающее как будет выравниваться текст по вертикали
        /// </summary>
        [Property(DisplayName = "Prop_GridBoxVerticalAlignment", Category = "Prop_Properties", TypeConverter = typeof(EnumTypeConverter))]
        public VerticalAlignment VerticalAlignment
        {
            get { return _verticalAlignment; }
            set 
            { 
                _verticalAlignment = value;
                OnPropertyChanged(new PropertyChangedEventArgs("VerticalAlignment"));
            }
        }

        /// <summary>
        /// Создает объект FormTableBoxColumn  и копирует в него параметры текущего объекта
        /// </summary>
        /// <returns>Копия объекта FormTableBoxColumn текущего объекта</returns>
        public override FormElement CopyTo()
        {
            // Format is included in the copy, so a copied column keeps its format.
            return new FormTableBoxColumn(Id)
                       {
                           Type = Type,
                           Format = Format,
                           View = View.Clone() as View,
                           Location = Location,
                           Multiline = Multiline,
                           Data = Data,
                           CheckData = CheckData,
                           VerticalAlignment = VerticalAlignment
                       };
        }

        public override bool Equals(object obj)
        {
            if ((obj == null) || !(obj is FormTableBoxColumn))
                return false;

            var column = (FormTableBoxColumn)obj;

            // The strings compare by value with ==, so two nulls count as equal. Type is compared
            // the same way by hand: either both are null, or they are equal through Type.Equals.
            return base.Equals(obj) &&
                View.Equals(column.View) &&
                Location == column.Location &&
                Multiline == column.Multiline &&
                Data == column.Data &&
                CheckData == column.CheckData &&
                VerticalAlignment == column.VerticalAlignment &&
                (Type == null && column.Type == null || Type != null && Type.Equals(column.Type));
        }

        public override int GetHashCode()
        {
            // Hashes on base state alone, so columns that differ only in the fields compared above
            // share a hash code.
            return base.GetHashCode();
        }

        public override void WriteXml(System.Xml.XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("COLUMN");
            // The column is keyed by its Id under NAME.
            xmlWriter.WriteAttributeString("NAME", Id);
            // A text caption goes to HEADERTEXT and a dictionary key to HEADERTEXTDICT. Other view
            // types write no caption.
            switch (View.Type)
            {
                case ViewType.Text:
                    xmlWriter.WriteAttributeString("HEADERTEXT", View.Value);
                    break;
                case ViewType.Dictionary:
                    xmlWriter.WriteAttributeString("HEADERTEXTDICT", View.Value);
                    break;
            }
            xmlWriter.WriteAttributeString("VISIBLE", "1"); // compatibility
            // Location is written as its underlying integer; for example, an enum value of 1 gives
            // "1".
            xmlWriter.WriteAttributeString("LOCATION", Convert.ToString(Convert.ToInt32(Location)));
            xmlWriter.WriteAttributeString("WIDTH", "70"); // compatibility
            xmlWriter.WriteAttributeString("MINIMUMWIDTH", "50"); // compatibility
            xmlWriter.WriteAttributeString("MAXIMUMWIDTH", "100"); // compatibility
            xmlWriter.WriteAttributeString("MINIMUMHEIGHT", "50"); // compatibility
            xmlWriter.WriteAttributeString("MAXIMUMHEIGHT", "100"); // compatibility
            xmlWriter.WriteAttributeString("MULTILINE", Multiline ? "1" : "0");
            // FORMAT, DATA and CHECKDATA are written exactly as stored, with no default put in
            // when they are unset.
            xmlWriter.WriteAttributeString("FORMAT", Format);
            xmlWriter.WriteAttributeString("DATA", Data);
            xmlWriter.WriteAttributeString("CHECKDATA", CheckData);
            // Starts empty, so an alignment outside Top, Bottom and Center writes VERTICALALIGN
            // with an empty value.
            string vAlign = string.Empty;
            switch (VerticalAlignment)
            {
                case VerticalAlignment.Top:
                    vAlign = "Top";
                    break;
                case VerticalAlignment.Bottom:
                    vAlign = "Bottom";
                    break;
                case VerticalAlignment.Center:
                    vAlign = "Center";
                    break;
            }
            // The alignment is written by name, so Center writes "Center" rather than a number.
            xmlWriter.WriteAttributeString("VERTICALALIGN", vAlign);
            xmlWriter.WriteEndElement();
        }
    }
}
