/*
 * Defines the shared base for grid columns. It covers a localized View caption, a Type name that
 * starts as "Undefined", a base name for unique naming, a Clone, and a help topic path chosen by
 * the kind of the parent grid. WriteXml emits a COLUMN element whose width, width type and
 * visibility are fixed values and whose ALIGN comes from the parent grid. WriteXml and
 * PropertyHelpBasePath both cast Parent to FormGrid, so a column expects to sit under a grid.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;
using Configurator.UI.Components.PropertyGridEx.CustomTypeEditors;


namespace Configurator.Configuration.FormElements
{
    [Serializable]
    internal abstract class FormBaseColumn : FormElement, IUniqName, ICloneable, Configurator.UI.Utils.IPropertyHelpBase
    {
        private View m_View = new View();
        public static readonly string DefaultType = "Undefined";
        /// <summary>
        /// A static readonly field is read once, when the type initializes, so this name keeps the
        /// language that was active at that moment.
        /// </summary>
        public static readonly string BaseNameValue = Program.Language["UN_GridTableColumn"];
        private string m_Type;

        protected FormBaseColumn(string id)
            : base(id)
        {
            Type = DefaultType;
        }

        private bool Enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        /// <summary>
        /// Columns expose no script events, and callers get null here rather than an empty
        /// sequence.
        /// </summary>
        public override IEnumerable<Configurator.Configuration.Components.DesignEditor.ScriptEventHandler> ScriptEventHandlers => null;

        [Property(
            DisplayName = "Prop_View",
            Category = "Prop_Interface",
            Description = "Prop_ColumnViewDescription",
            TypeConverter=typeof(ViewTypeConverter),
            Editor=typeof(Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors.DictionaryValueEditor),
            Order = 20,
            HelpTopicPath = "View")]
        public View View
        {
            get { return m_View; }
            set
            {
                m_View = value;
                // The change event goes out through the design-time event args, while assigning
                // Type raises no notification.
                OnPropertyChanged(new Configurator.Configuration.Design.PropertyChangedEventArgs("View"));
            }
        }

        [Property(
            DisplayName = "Prop_Type",
            Category = "Prop_Properties",
            Description = "Prop_ColumnTypeDescription",
            Editor = typeof(Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors.GridTableColumnTypeEditor),
            TypeConverter = typeof(TypeNameConverter),
            Order = 30,
            Required = true,
            HelpTopicPath = "Type")]
        public string Type
        {
            get { return m_Type; }
            set
            {
                m_Type = value;
            }
        }

        #region IUniqName Members

        public string BaseName
        {
            get { return BaseNameValue; }
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            // Delegates to the common shallow-copy helper. Subclass CopyTo methods build their
            // copies by hand instead.
            return Common.CloneableMethods.CreateShallowCopy(this);
        }

        #endregion

        public override string ToString()
        {
            // With an Id of "Col1", the result is the base text followed by " (Id = Col1)".
            return base.ToString() + " (Id = " + Id + ")";
        }

        public override void WriteXml(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("COLUMN");
            xmlWriter.WriteAttributeString("ID", Id);
            // A View of any other type writes neither TEXT nor DICT, leaving the column with no
            // caption attribute.
            if (View.Type == ViewType.Text)
            {
                xmlWriter.WriteAttributeString("TEXT", View.Value);
            }
            else if (View.Type == ViewType.Dictionary)
            {
                xmlWriter.WriteAttributeString("DICT", View.Value);
            }
            
            // Width is always written as 70 with width type 0, whatever the column holds.
            xmlWriter.WriteAttributeString("WIDTH", "70");
            xmlWriter.WriteAttributeString("WTYPE", "0");
            xmlWriter.WriteAttributeString("WVALUE", "70");
            if(Parent != null)
                xmlWriter.WriteAttributeString("ALIGN", ((int)(Parent as FormGrid).TextAlign).ToString());
            xmlWriter.WriteAttributeString("VISIBLE", "1");
            xmlWriter.WriteAttributeString("TYPE", Type);
            xmlWriter.WriteEndElement();
        }

        #region IPropertyHelpBase Members

        public string PropertyHelpBasePath
        {
            get
            {
                string result = null;
                // Throws if the parent is not a FormGrid. A table box's column has no help topic
                // and gets null.
                switch ((Parent as FormGrid).GridType)
                {
                    case Configuration.GridType.Table:
                        result = "Configurator.FormElements.GridTable.Column";
                        break;
                    case Configuration.GridType.Tree:
                        result = "Configurator.FormElements.TreeGrid.Column";
                        break;
                    case Configuration.GridType.Data:
                        result = "Configurator.FormElements.DataGrid.Column";
                        break;
                    case Configuration.GridType.Box:
                        break;
                    default:
                        // Any GridType value beyond the four listed stops the lookup with an
                        // exception instead of returning null.
                        throw new Exception("Unknown grid type");
                }
                return result;
            }
        }
        #endregion

        /// <summary>
        /// The lookup runs on each read, so this text follows the current language.
        /// </summary>
        public override string TypeName => Program.Language["T_GridColumn"];
    }
}
