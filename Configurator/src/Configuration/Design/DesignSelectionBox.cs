/*
 * Design element for a selection box shown as a ComboBox: GetControl builds and sizes it from the
 * stored geometry and binds its text, WriteXml emits a SELECTIONBOX element whose content
 * attribute depends on the view type, and CopyTo copies position and size.
 */
using Configurator.Configuration.FormElements.Resize;
using System;
using System.Windows.Forms;

namespace Configurator.Configuration.Design
{
    [Serializable]
    public class DesignSelectionBox : DesignElement
    {
        public DesignSelectionBox(string id)
            : base(id)
        { }

        public override Control GetControl()
        {
            ComboBox box = new ComboBox();
            box.Tag = this;
            box.Name = Id;
            box.Left = X;
            box.Top = Y;
            box.Font = DefaultFont;
            // -1 marks an unset width or height; the combo's default is then stored back into the
            // element.
            if (m_Width == -1)
            {
                m_Width = box.Width;
            }
            else
            {
                box.Width = m_Width;
            }
            if (m_Height == -1)
            {
                m_Height = box.Height;
            }
            else
            {
                // A stored height goes through AdjustComboBoxHeight instead of the Height
                // property; the control keeps its own height when the stored one is -1.
                ElementSizeVaryingExt.AdjustComboBoxHeight(box, m_Height);
            }

            BindTextToView(box, this);

            // CommonProperty is read without a null check here and in WriteXml, so it must be set
            // first.
            box.Enabled = (bool)CommonProperty["Enabled"];
            return box;
        }

        public override void WriteXml(System.Xml.XmlWriter xmlWriter, ConfigurationForm configurationForm)
        {
            xmlWriter.WriteStartElement("SELECTIONBOX");
            xmlWriter.WriteAttributeString("ID", Id);
            xmlWriter.WriteAttributeString("L", X.ToString());
            xmlWriter.WriteAttributeString("T", RealPosition.ToString());
            xmlWriter.WriteAttributeString("W", Width.ToString());
            xmlWriter.WriteAttributeString("H", Height.ToString());
            xmlWriter.WriteAttributeString("DISABLED", (bool)CommonProperty["Enabled"] ? "0" : "1");
            xmlWriter.WriteAttributeString("ORDER", CommonProperty["Order"].ToString());
            // A Text view writes its value as TEXT, a Dictionary view writes it as DICT, and any
            // other view type writes neither attribute.
            if (((View)CommonProperty["View"]).Type == ViewType.Text)
                xmlWriter.WriteAttributeString("TEXT", ((View)CommonProperty["View"]).Value);
            else if (((View)CommonProperty["View"]).Type == ViewType.Dictionary)
                xmlWriter.WriteAttributeString("DICT", ((View)CommonProperty["View"]).Value);
            xmlWriter.WriteAttributeString("MULTILINE", (bool)CommonProperty["Multiline"] ? "1" : "0");
            // VisualStyle is written as its integer value.
            xmlWriter.WriteAttributeString("SHOWSTYLE", ((int)CommonProperty["VisualStyle"]).ToString());
            WriteEventHandlers(xmlWriter, configurationForm);
            xmlWriter.WriteEndElement();
        }

        public override DesignElement CopyTo()
        {
            // Only position and size are copied.
            DesignSelectionBox res = new DesignSelectionBox(Id);
            res.Height = this.Height;
            res.Width = this.Width;
            res.X = this.X;
            res.Y = this.Y;
            return res;
        }
    }
}
