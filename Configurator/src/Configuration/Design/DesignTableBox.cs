/*
 * Table box element. GetControl wraps a TableWithSubcolumnsWF in a ControlWithHeader, fills the
 * design column collection from CommonProperty the first time it finds that collection empty, and
 * lets the base class rebuild the grid columns from it. WriteXml emits a TABLEBOX element with its
 * settings, its event handlers and then every column nested inside, and CopyTo duplicates the
 * geometry along with a copy of each column.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Configurator.Configuration.Components.DesignEditor;
using Configurator.Configuration.FormElements;
using Configurator.Configuration.FormElements.Resize;
using Configurator.UI;

namespace Configurator.Configuration.Design
{
    [Serializable]
    class DesignTableBox : DesignBaseTable
    {
        public DesignTableBox(string id) : base(id)
        {

        }

        public override Control GetControl()
        {
            TableWithSubcolumnsWF tableControl = new TableWithSubcolumnsWF();
            
            ControlWithHeader ctrl = new ControlWithHeader(tableControl, this.Id, Properties.Resources.Control_GridTable)
            {
                Name = this.Id,
                Tag = this,
                Left = X,
                Top = Y,
                Font = DefaultFont
            };
            // -1 marks an unset width or height: the header control's default size is stored back,
            // otherwise the stored size is applied.
            if (m_Width == -1)
            {
                m_Width = ctrl.Width;
            }
            else
            {
                ctrl.Width = m_Width;
            }
            if (m_Height == -1)
            {
                m_Height = ctrl.Height;
            }
            else
            {
                ctrl.Height = m_Height;
            }
            // The header caption is the element id in brackets, e.g. "[Table1]".
            ctrl.Text = "[" + Id + "]";

            if (this.CommonProperty != null)
            {
                // Retrieves columns if Elements is empty
                if (this.Elements.Count == 0)
                {
                    FormControlCollection columns = this.CommonProperty["Elements"] as FormControlCollection;
                    if (columns != null)
                    {
                        foreach (FormElement column in columns)
                        {
                            // A form column that is not a FormBaseColumn leaves the new design
                            // column with a null CommonProperty; each design column keeps its form
                            // column's id.
                            FormBaseColumn fColumn = column as FormBaseColumn;
                            var col = new DesignTableBoxColumn(column.Id)
                            {
                                CommonProperty = fColumn
                            };
                            Elements.Add(col);
                        }
                    }
                }

                // Passing the ControlWithHeader matches the cast in UpdateGridTableColumns, which
                // does nothing unless CommonProperty is a FormGrid.
                this.UpdateGridTableColumns(ctrl);

                ctrl.Enabled = (bool)this.CommonProperty["Enabled"];
                ctrl.BorderStyle = ((bool)this.CommonProperty["Border"]) ? BorderStyle.FixedSingle : BorderStyle.None;
                tableControl.GridLines = (bool)this.CommonProperty["GridLines"];
            }

            return ctrl;
        }

        public override void WriteXml(XmlWriter xmlWriter, ConfigurationForm configurationForm)
        {
            xmlWriter.WriteStartElement("TABLEBOX");
            xmlWriter.WriteAttributeString("ID", this.Id);
            // COLUMNS counts only DesignTableBoxColumn elements, while the loop below casts every
            // element to that type.
            xmlWriter.WriteAttributeString("COLUMNS", this.Elements.OfType<DesignTableBoxColumn>().Count().ToString());
            xmlWriter.WriteAttributeString("L", this.X.ToString());
            xmlWriter.WriteAttributeString("T", this.RealPosition.ToString());
            xmlWriter.WriteAttributeString("W", this.Width.ToString());
            xmlWriter.WriteAttributeString("H", this.Height.ToString());
            xmlWriter.WriteAttributeString("ORDER", this.CommonProperty["Order"].ToString());
            xmlWriter.WriteAttributeString("DISABLED", (bool)this.CommonProperty["Enabled"] ? "0" : "1");
            xmlWriter.WriteAttributeString("HEADERVISIBLE", (bool)this.CommonProperty["IsHeaderVisible"] ? "1" : "0");
            xmlWriter.WriteAttributeString("SHOWGRIDLINES", (bool)this.CommonProperty["GridLines"] ? "1" : "0");
            xmlWriter.WriteAttributeString("SHOWCELLSELECTION", (bool)this.CommonProperty["ShowCellSelection"] ? "1" : "0");
            xmlWriter.WriteAttributeString("ACTIVESCROLLBOX", (bool)this.CommonProperty["ActiveScrollBox"] ? "1" : "0");
            
            // Event handlers are written before the nested columns.
            WriteEventHandlers(xmlWriter, configurationForm);

            foreach (DesignTableBoxColumn de in this.Elements)
            {
                de.WriteXml(xmlWriter, configurationForm);
            }
            xmlWriter.WriteEndElement();
        }

        public override DesignElement CopyTo()
        {
            DesignTableBox res = new DesignTableBox(Id);
            res.Height = this.Height;
            res.Width = this.Width;
            res.X = this.X;
            res.Y = this.Y;
            // Unlike the other elements' CopyTo, this one copies each column through its own
            // CopyTo into the new table.
            foreach (DesignElement elt in this.Elements)
            {
                res.Elements.Add(elt.CopyTo());
            }
            return res;
        }
    }
}
