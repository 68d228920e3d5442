/*
 * Design-time model of a grid table that owns column child elements. GetControl wraps a table
 * control in a header control titled with the element Id in brackets. The first time it runs, it
 * fills Elements from the column list in CommonProperty and then calls UpdateGridTableColumns on
 * the header control. WriteXml picks the XML element name from the grid type and writes the grid
 * attributes and handlers followed by each column's own XML. CopyTo clones the grid together with
 * copies of its columns.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Configurator.Configuration.Components.DesignEditor;

namespace Configurator.Configuration.Design
{
    [Serializable]
    internal class DesignGridTable : DesignBaseTable
    {
        public DesignGridTable(string id) : base(id)
        {
        }

        public override Control GetControl()
        {
            TableWithSubcolumnsWF gridTable = new TableWithSubcolumnsWF();
            ControlWithHeader gridWithHeader = new ControlWithHeader(gridTable, Id, Properties.Resources.Control_GridTable);
            gridWithHeader.Name = Id;
            gridWithHeader.Tag = this;
            gridWithHeader.Left = X;
            gridWithHeader.Top = Y;
            gridWithHeader.Font = DefaultFont;
            // A value of -1 marks an unset size; the header control's default is then kept and
            // stored in the field.
            if (m_Width == -1)
                m_Width = gridWithHeader.Width;
            else
                gridWithHeader.Width = m_Width;

            if (m_Height == -1)
                m_Height = gridWithHeader.Height;
            else
                gridWithHeader.Height = m_Height;
            gridWithHeader.Text = "[" + Id + "]";

            if (CommonProperty != null)
            {
                // Columns are built only while Elements is empty, so repeated GetControl calls add
                // no duplicates. Once columns exist, later changes to the Elements entry of
                // CommonProperty are not picked up here.
                if (Elements.Count == 0)
                {
                    foreach (Configurator.Configuration.FormElements.FormElement element in
                                CommonProperty["Elements"] as Configurator.Configuration.FormElements.FormControlCollection)
                    {
                        // An entry that is not a FormGridColumn yields a null col, so that column
                        // is created with a null CommonProperty.
                        Configurator.Configuration.FormElements.FormGridColumn col = element as Configurator.Configuration.FormElements.FormGridColumn;
                        DesignGridTableColumn column = new DesignGridTableColumn(element.Id);
                        column.CommonProperty = col;
                        Elements.Add(column);
                    }
                }
                UpdateGridTableColumns(gridWithHeader);
                gridWithHeader.Enabled = (bool)CommonProperty["Enabled"];
                gridWithHeader.BorderStyle = (bool)CommonProperty["Border"] ? BorderStyle.FixedSingle : BorderStyle.None;
                gridTable.GridLines = (bool)CommonProperty["GridLines"];
            }

            return gridWithHeader;
        }

        public override void WriteXml(XmlWriter xmlWriter, ConfigurationForm configurationForm)
        {
            // Tree, Data and Table map to TREEGRID, DATAGRID and GRIDTABLE. Only DATAGRID writes
            // DATASOURCE, and it does so without the empty check used by the single-control
            // elements.
            GridType gridType = (GridType)CommonProperty["GridType"];
            if (gridType == GridType.Tree)
            {
                xmlWriter.WriteStartElement("TREEGRID");
            }
            else if(gridType == GridType.Data)
            {
                xmlWriter.WriteStartElement("DATAGRID");
                xmlWriter.WriteAttributeString("DATASOURCE", (string)CommonProperty["DataSource"]);
            }
            else if (gridType == GridType.Table)
            {
                xmlWriter.WriteStartElement("GRIDTABLE");
            }
            xmlWriter.WriteAttributeString("ID", Id);
            // COLUMNS counts only the children that are DesignGridTableColumn instances.
            xmlWriter.WriteAttributeString("COLUMNS", this.Elements.OfType<DesignGridTableColumn>().Count().ToString());
            xmlWriter.WriteAttributeString("L", X.ToString());
            xmlWriter.WriteAttributeString("T", RealPosition.ToString());
            xmlWriter.WriteAttributeString("W", Width.ToString());
            xmlWriter.WriteAttributeString("H", Height.ToString());
            xmlWriter.WriteAttributeString("ORDER", CommonProperty["Order"].ToString());
            xmlWriter.WriteAttributeString("DISABLED", ((bool)CommonProperty["Enabled"] == true) ? "0" : "1");
            xmlWriter.WriteAttributeString("BORDER", ((bool)CommonProperty["Border"] == true) ? "1" : "0");
            xmlWriter.WriteAttributeString("GRIDLINES", ((bool)CommonProperty["GridLines"] == true) ? "1" : "0");
            xmlWriter.WriteAttributeString("ALIGN", ((int)CommonProperty["TextAlign"]).ToString());
            // This flag is inverted: SelectingLineLight false writes 1 and true writes 0.
            xmlWriter.WriteAttributeString("SELECTINGLINERECTONLY", ((bool)CommonProperty["SelectingLineLight"] == false) ? "1" : "0");

            WriteEventHandlers(xmlWriter, configurationForm);

            // Each child is cast to DesignGridTableColumn, so Elements must hold only columns at
            // this point. The column nodes are nested inside the grid element after its event
            // handlers.
            foreach (DesignGridTableColumn desGridTableColumn in this.Elements)
            {
                desGridTableColumn.WriteXml(xmlWriter, configurationForm);
            }

            xmlWriter.WriteEndElement();
        }
        #region CopyTo
        /// <summary>
        /// Unlike the single-control elements, the children are copied too, each through its own
        /// CopyTo.
        /// </summary>
        public override DesignElement CopyTo()
        {
            DesignGridTable GridTable = new DesignGridTable(base.Id);
            GridTable.Height = Height;
            GridTable.Width = Width;
            GridTable.X = X;
            GridTable.Y = Y;
            foreach (DesignElement de in Elements)
            {
                GridTable.Elements.Add(de.CopyTo());
            }
            return GridTable;
        }
        #endregion
    }
}
