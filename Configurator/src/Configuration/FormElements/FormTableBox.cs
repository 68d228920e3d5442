using System;
using Configurator.Configuration.Design;
using Configurator.Configuration.Components.DesignEditor;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;

namespace Configurator.Configuration.FormElements
{
    /// <summary>
    /// Форма для представления списка с разделом шапки(новая форма для таблицы)
    /// </summary>
    [Serializable]
    class FormTableBox : FormGrid
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="id">Уникальное ID</param>
        public FormTableBox(string id) : base(id, GridType.Box)
        {
        }

        /// <summary>
        /// Defaults to false, so a new table box has its header hidden until the property is set.
        /// </summary>
        private bool _isHeaderVisible;
        /// <summary>
        /// Показывать ли шапку у таблицы
        /// </summary>
        [Property(DisplayName = "Prop_GridBoxHeaderVisible", Category = "Prop_Interface", TypeConverter = typeof(BooleanTypeConverter))]
        public bool IsHeaderVisible
        {
            get { return _isHeaderVisible; }
            set 
            { 
                _isHeaderVisible = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsHeaderVisible"));
            }
        }

        private bool _showCellSelection;
        /// <summary>
        /// Устанавливает или возвращает значение которое указывает, 
        /// что одна ячейка (а не целиком вся строка) выделяется при выборе
        /// </summary>
        [Property(DisplayName = "Prop_GridBoxShowCellSelection", Category = "Prop_Interface", TypeConverter = typeof(BooleanTypeConverter))]
        public bool ShowCellSelection
        {
            get { return _showCellSelection; }
            set 
            { 
                _showCellSelection = value;
                OnPropertyChanged(new PropertyChangedEventArgs("ShowCellSelection"));
            }
        }

        /// <summary>
        /// Устанавливает линейку прокрутки как активное окно.
        /// </summary>
        private bool _activeScrollBox;

        [Property(DisplayName = "Prop_GridBoxActiveScrollBox", Category = "Prop_Interface", TypeConverter = typeof(BooleanTypeConverter))]
        public bool ActiveScrollBox
        {
            get { return _activeScrollBox; }
            set 
            { 
                _activeScrollBox = value;
                OnPropertyChanged(new PropertyChangedEventArgs("ActiveScrollBox"));
            }
        }        

        /// <summary>
        /// Создает объект FormTableBox и копирует в него параметр и дочерние объекты
        /// </summary>
        /// <returns>Копия FormTableBox</returns>
        public override FormElement CopyTo()
        {
            // Border, GridLines and TextAlign here are the properties declared on this class with
            // "new", which hide the FormGrid ones; the copy sets these hidden values, not the
            // grid's own.
            var tablebox = new FormTableBox(Id)
            {
                Enabled = Enabled,
                Border = Border,
                GridLines = GridLines,
                TextAlign = TextAlign,
                IsHeaderVisible = IsHeaderVisible,
                ShowCellSelection = ShowCellSelection,
                ActiveScrollBox = ActiveScrollBox
            };

            // Child columns are deep-copied through their own CopyTo, so the copy shares no column
            // objects with the original.
            foreach (FormElement element in Elements)
                tablebox.Elements.Add(element.CopyTo());

            return tablebox;
        }

        /// <summary>
        /// Возвращает или задает значение, указывающее будет ли подсвечиваться выделенная строка
        /// </summary>
        public bool SelectingLineLight { get; set; }

        /// <summary>
        ///  Возвращает или задает выравнивание текста грида
        /// </summary>
        public TextAlign TextAlign { get; set; }

        /// <summary>
        /// Возвращает или задает значение, указывающее будет ли рисоваться граница грида
        /// </summary>
        public bool Border { get; set; }

        public override void WriteXml(System.Xml.XmlWriter xmlWriter)
        {
            // Fully replaces the FormGrid writer, so BORDER, ORDER, ALIGN and
            // SELECTINGLINERECTONLY are not written for a table box.
            xmlWriter.WriteStartElement("TABLEBOX");
            xmlWriter.WriteAttributeString("ID", Id);
            xmlWriter.WriteAttributeString("L", "0"); // compatibility
            xmlWriter.WriteAttributeString("T", "0"); // compatibility
            xmlWriter.WriteAttributeString("W", "0"); // compatibility
            xmlWriter.WriteAttributeString("H", "0"); // compatibility
            xmlWriter.WriteAttributeString("DISABLED", Enabled ? "0" : "1");
            xmlWriter.WriteAttributeString("HEADERVISIBLE", IsHeaderVisible ? "1" : "0");
            // GridLines here is the inherited FormGrid property, since this class does not hide
            // it.
            xmlWriter.WriteAttributeString("SHOWGRIDLINES", GridLines ? "1" : "0");
            xmlWriter.WriteAttributeString("SHOWCELLSELECTION", ShowCellSelection ? "1" : "0");
            xmlWriter.WriteAttributeString("ACTIVESCROLLBOX", ActiveScrollBox ? "1" : "0");

            foreach (ScriptEventHandler pair in kv)
            {
                if (!string.IsNullOrEmpty(pair.EventHandler))
                {
                    xmlWriter.WriteAttributeString(pair.EventType.XMLAttribute, pair.EventHandler);
                }
            }
            // Each child is cast to FormTableBoxColumn; any other element type in Elements throws
            // InvalidCastException here.
            foreach (FormTableBoxColumn element in Elements)
            {
                element.WriteXml(xmlWriter);
            }
            xmlWriter.WriteEndElement();

            
        }
    }
}
