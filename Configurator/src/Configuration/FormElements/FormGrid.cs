/*
 * Models a grid-style form element in four variants (tree, table, data and box). The variant is
 * fixed in the constructor by GridType and then chooses the event templates, XML element name,
 * help topic, help base path and localized names. The columns live in Elements, and replacing that
 * list also rebuilds the matching table in each design view of the owning form, reusing design
 * columns by Id. WriteXml writes the grid as one XML element carrying its settings as attributes,
 * followed by each column's own XML. CopyTo and Equals both walk the columns in order, copying or
 * comparing each one.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Configurator.Configuration.Components.DesignEditor;
using Configurator.Configuration.Design;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;
using Configurator.UI.Components.PropertyGridEx.CustomTypeEditors;
using Configurator.UI.Utils;
using System.Linq;


namespace Configurator.Configuration.FormElements
{
    [Serializable]
    class FormGrid : FormElement, IFormElementContainer, IUniqName, ISupportsContextHelp, IPropertyHelpBase
    {
        /// <summary>
        /// Columns of the grid. The collection is created bound to this grid in the constructor and
        /// is replaced as a whole through Elements.
        /// </summary>
        protected FormControlCollection m_Elements;
        private GridType m_GridType;
        /// <summary>
        /// Grids draw a border unless told otherwise; the other flags start false.
        /// </summary>
        protected bool m_Border = true;

        /// <summary>
        /// Устанавливает или возвращает значение, указывающее что выделение подсвечивает всю строку.
        /// </summary>
        private bool m_SelectingLineLight;

        private bool m_GridLines;
        private TextAlign m_textAlign;

        public FormGrid(string id, GridType type)
            : base(id)
        {
            this.m_Elements = new FormControlCollection(this);
            this.m_GridType = type;

            // Tree and Table grids share the GridTableEvents set; only Data and Box grids have
            // event sets of their own.
            EventProcedureTemplate[] templates;
            if (type == GridType.Data)
            {
                templates = EventProcedureTemplates.DataGridEvents;
            }
            else if (type == GridType.Box)
            {
                templates = EventProcedureTemplates.TableBoxEvents;
            }
            else
            {
                templates = EventProcedureTemplates.GridTableEvents;
            }

            foreach (var eventTemplate in templates)
            {
                // Each event starts with no handler attached. kv is the inherited handler list
                // that WriteXml later scans.
                kv.Add(new ScriptEventHandler(eventTemplate, null));
            }

            // The first template's handler becomes the default; an empty template set leaves the
            // default null.
            _defaultScriptEventHandler = kv.FirstOrDefault();
        }

        public GridType GridType
        {
            get { return this.m_GridType; }
        }
        [Property(DisplayName = "Prop_SelectingLineLight", Category = "Prop_Interface",
             TypeConverter = typeof(BooleanTypeConverter),
             Description = "Prop_SelectingLineLightDescription",
             HelpTopicPath = "HighlightSelectedRow")]
        public bool SelectingLineLight
        {
            get { return m_SelectingLineLight; }
            set
            {
                m_SelectingLineLight = value;
                OnPropertyChanged(new PropertyChangedEventArgs("SelectingLineLight"));
            }
        }

        public string BaseName
        {
            get
            {
                // Returns a localized base name for each variant. An unrecognized GridType gives
                // an empty string rather than null.
                if (GridType == GridType.Tree)
                    return Program.Language["UN_treegrid"];
                else if (GridType == GridType.Data)
                    return Program.Language["UN_datagrid"];
                else if (GridType == GridType.Table)
                    return Program.Language["UN_gridtable"];
                else if (GridType == GridType.Box)
                    return Program.Language["UN_TableBox"];
                else
                    return string.Empty;
            }
        }
        [Property(DisplayName = "Prop_Border", Category = "Prop_Interface",
             TypeConverter = typeof(BooleanTypeConverter),
             Description = "Prop_BorderDescription",
             HelpTopicPath = "Border")]
        public bool Border
        {
            get { return m_Border; }
            set
            {
                m_Border = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Border"));
            }
        }       
        [Property(DisplayName = "Prop_GridLines", Category = "Prop_Interface",
            TypeConverter = typeof(BooleanTypeConverter),
            Description = "Prop_GridLinesDescription",
            HelpTopicPath = "GridLines")]
        public bool GridLines
        {
            get { return this.m_GridLines; }
            set
            {
                this.m_GridLines = value;
                OnPropertyChanged(new PropertyChangedEventArgs("GridLines"));
            }
        }

        [Property(DisplayName = "Prop_TextAlign", Category = "Prop_Interface", Description = "Prop_ColumnTextAlignDescription",
            TypeConverter = typeof(EnumTypeConverter ), 
            HelpTopicPath= "TextAlign")]
        public TextAlign TextAlign
        {
            get { return m_textAlign; }
            set
            {
                m_textAlign = value;
                OnPropertyChanged(new PropertyChangedEventArgs("TextAlign"));
            }
        }


        /// <summary>
        /// Ищет на какой форме расположен элемент.
        /// </summary>
        private ConfigurationModule FindForm()
        {
            // Climbs through nested form elements. The first container that is not a FormElement
            // is returned if it is a ConfigurationModule; any other type, or a chain that ends in
            // null, gives null.
            IFormElementContainer container = Parent;
            while (container is FormElement)
            {
                container = (container as FormElement).Parent;
            }
            return container as ConfigurationModule;
        }

        [Property(DisplayName = "Prop_ColumnHeaderCollection", Category = "Prop_Behavior",
             Description = "Prop_ColumnCollectionDescription", TypeConverter = typeof(GridTableColumnCollectionTypeConverter),
             Editor = typeof(GridTableColumnCollectionEditor),
             HelpTopicPath = "Columns")]
        public FormControlCollection Elements
        {
            get { return m_Elements; }
            set
            {
                m_Elements = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Elements"));

                // Синхронизируем модель документа.
                ConfigurationModule form = FindForm();
                if (form != null)
                    foreach (var designForm in NodeUtilities.FindChildren<FormDesign>(form))
                    {
                        // Each design view looks up its table by this grid's Id. Views with no
                        // DesignBaseTable under that Id are left untouched.
                        var designableGrid = designForm.Document.Find(this.Id, null) as DesignBaseTable;
                        if (designableGrid != null)
                        {
                            // Snapshots the existing design columns by Id before clearing them.
                            // ToDictionary throws if two of them share an Id.
                            var oldGridCollection = designableGrid.Elements.ToDictionary(element => element.Id);
                            designableGrid.Elements.Clear();

                            // Rebuilds in the order of the new column list, so the design order
                            // follows the model order. Design columns whose Id is no longer
                            // present are dropped.
                            foreach (FormElement element in m_Elements)
                            {
                                DesignElement newElem;

                                if (oldGridCollection.ContainsKey(element.Id))
                                {
                                    newElem = oldGridCollection[element.Id];
                                    newElem.Id = element.Id;
                                }
                                else
                                {
                                    // A column new to this grid gets a fresh design column, which
                                    // refers back to the model element through CommonProperty.
                                    newElem = new DesignGridTableColumn(element.Id, designableGrid.Elements);
                                    newElem.CommonProperty = element;
                                }

                                designableGrid.Elements.Add(newElem);
                            }
                        }
                    }
            }
        }

        public override void WriteXml(System.Xml.XmlWriter xmlWriter)
        {
            // The XML element name encodes the grid variant; for example, a Box grid is written as
            // TABLEBOX.
            if (GridType == GridType.Tree)
                xmlWriter.WriteStartElement("TREEGRID");
            else if (GridType == GridType.Table)
                xmlWriter.WriteStartElement("GRIDTABLE");
            else if (GridType == GridType.Data)
                xmlWriter.WriteStartElement("DATAGRID");
            else if (GridType == GridType.Box)
                xmlWriter.WriteStartElement("TABLEBOX");
            xmlWriter.WriteAttributeString("ID", Id);
            xmlWriter.WriteAttributeString("L", "0"); // compatibility
            xmlWriter.WriteAttributeString("T", "0"); // compatibility
            xmlWriter.WriteAttributeString("W", "0"); // compatibility
            xmlWriter.WriteAttributeString("H", "0"); // compatibility
            xmlWriter.WriteAttributeString("DISABLED", Enabled ? "0" : "1");

            xmlWriter.WriteAttributeString("BORDER", Border ? "1" : "0");
            // The grid-lines flag goes under a different attribute name for Box grids:
            // SHOWGRIDLINES instead of GRIDLINES.
            xmlWriter.WriteAttributeString(GridType == GridType.Box ? "SHOWGRIDLINES" : "GRIDLINES", GridLines ? "1" : "0");
            xmlWriter.WriteAttributeString("ORDER", this.Order.ToString());
            // TextAlign is stored as its numeric enum value.
            xmlWriter.WriteAttributeString("ALIGN", ((int)this.TextAlign).ToString());
            // The stored flag is inverted: SelectingLineLight true writes "0" and false writes
            // "1".
            xmlWriter.WriteAttributeString("SELECTINGLINERECTONLY", this.SelectingLineLight ? "0" : "1");
            foreach (ScriptEventHandler pair in kv)
            {
                // Events without a handler are left out. Each attribute name comes from the
                // event's template.
                if (!string.IsNullOrEmpty(pair.EventHandler))
                {
                    xmlWriter.WriteAttributeString(pair.EventType.XMLAttribute, pair.EventHandler);
                }
            }
            // Columns follow all attributes, because XmlWriter rejects attributes written after
            // child content. Every column must be a FormBaseColumn, or the cast in this loop
            // throws InvalidCastException.
            foreach(FormBaseColumn element in this.Elements)
            {
                element.WriteXml(xmlWriter);
            }
            xmlWriter.WriteEndElement();

            
        }

        public override FormElement CopyTo()
        {
            // Order and event handlers are not copied; the new grid keeps its
            // constructor defaults for these.
            var grid = new FormGrid(Id, GridType);
            grid.Enabled = this.Enabled;
            grid.SelectingLineLight = this.SelectingLineLight;
            grid.Border = this.Border;
            grid.GridLines = this.GridLines;
            grid.TextAlign = this.TextAlign;
            // Each column is copied through its own CopyTo rather than added as the same object.
            foreach (FormElement element in this.Elements)
                grid.Elements.Add(element.CopyTo());

            return grid;
        }

        public override bool Equals(object obj)
        {
            if ((obj == null) || !(obj is FormGrid))
                return false;

            var grid = (FormGrid)obj;

            // The column lists must match in length and then pairwise in order. The loop stops at
            // the first mismatch.
            bool flag = this.Elements.Count == grid.Elements.Count;
            for (int i = 0; (i < this.Elements.Count) && flag; i++)
                flag = flag && this.Elements[i].Equals(grid.Elements[i]);

            // After the columns, the base element state and the Border, GridLines and TextAlign
            // settings must also match.
            return flag
                    && base.Equals(obj)
                    && Border.Equals(grid.Border)
                    && GridLines.Equals(grid.GridLines)
                    && TextAlign.Equals(grid.TextAlign);
        }

        public override int GetHashCode()
        {
            // Hashes on base state only, so grids that differ just in columns or grid settings
            // share a hash code.
            return base.GetHashCode();
        }

        public HelpCommand GetCommand()
        {
            // Box grids fall to the default branch and get no help command.
            switch (m_GridType)
            {
                case GridType.Table:
                    return HelpCommand.CreateTopicCommand("Table");
                case GridType.Tree:
                    return HelpCommand.CreateTopicCommand("TreeGrid");
                case GridType.Data:
                    return HelpCommand.CreateTopicCommand("DataGrid");
                default:
                    return null;
            }
        }

        public string PropertyHelpBasePath
        {
            get
            {
                // A Box grid has no help topic, as in GetCommand, and gets null.
                switch (m_GridType)
                {
                    case GridType.Table:
                        return "Configurator.FormElements.GridTable";
                    case GridType.Tree:
                        return "Configurator.FormElements.TreeGrid";
                    case GridType.Data:
                        return "Configurator.FormElements.DataGrid";
                    case GridType.Box:
                        return null;
                    default:
                        // Reached only for a GridType value outside the four named variants.
                        throw new Exception("Unknown grid type");
                }
            }
        }

        public override string TypeName
        {
            get
            {
                // Names come from the language table by key; an unknown GridType gives null.
                switch (this.GridType)
                {
                    case GridType.Table:
                        return Program.Language["T_Grid"];
                    case GridType.Tree:
                        return Program.Language["T_TreeGrid"];
                    case GridType.Data:
                        return Program.Language["T_DataGrid"];
                    case GridType.Box:
                        return Program.Language["T_TableBox"];
                    default:
                        return null;
                }
            }
        }
    }
}
