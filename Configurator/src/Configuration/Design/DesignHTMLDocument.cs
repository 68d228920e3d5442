/*
 * Design element for an HTML document area: GetControl builds an HTMLDocControl that paints a
 * fixed resource image and is sized from the stored geometry, WriteXml emits an HTMLDOCUMENT
 * element, and CopyTo copies position and size.
 */
using Configurator.UI.Components;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Configurator.Configuration.Design
{
    [Serializable]
    class DesignHTMLDocument : DesignElement
    {
        public DesignHTMLDocument(string Id) : base(Id) { }

        public override Control GetControl()
        {
            HTMLDocControl doc = new HTMLDocControl();
            doc.Name = Id;
            doc.Tag = this;
            doc.Left = X;
            doc.Top = Y;
            // With no CommonProperty the control gets a single border; with one, Border false
            // removes the border and true keeps it.
            if (this.CommonProperty != null && !(bool)this.CommonProperty["Border"])
            {
                doc.BorderStyle = BorderStyle.None;
            }
            else
            {
                doc.BorderStyle = BorderStyle.FixedSingle;
            }
            // -1 marks an unset size: the control's default is stored back into the element,
            // otherwise the stored value sizes the control, for width and height alike.
            if (this.m_Width == -1)
            {
                this.m_Width = doc.Width;
            }
            else
            {
                doc.Width = this.m_Width;
            }
            if (this.m_Height == -1)
            {
                this.m_Height = doc.Height;
            }
            else
            {
                doc.Height = this.m_Height;
            }
            // Enabled is applied only when CommonProperty is set, as with the Border lookup above.
            if (this.CommonProperty != null)
            {
                doc.Enabled = (bool)this.CommonProperty["Enabled"];
            }

            doc.Paint += htmlDoc_Paint;
            return doc;
        }

        void htmlDoc_Paint(object sender, PaintEventArgs e)
        {
            // Draws the resource image unscaled at 5,5 on each paint.
            e.Graphics.DrawImageUnscaled(Configurator.Properties.Resources.htmlcontrol, 5, 5);
        }

        public override void WriteXml(System.Xml.XmlWriter xmlWriter, ConfigurationForm configurationForm)
        {
            xmlWriter.WriteStartElement("HTMLDOCUMENT");
            xmlWriter.WriteAttributeString("ID", this.Id);
            xmlWriter.WriteAttributeString("L", this.X.ToString());
            xmlWriter.WriteAttributeString("T", this.RealPosition.ToString());
            xmlWriter.WriteAttributeString("W", this.Width.ToString());
            xmlWriter.WriteAttributeString("H", this.Height.ToString());
            // Unlike GetControl, WriteXml reads CommonProperty with no null check, so it needs
            // CommonProperty set; DISABLED is written as the inverse of Enabled.
            xmlWriter.WriteAttributeString("BORDER", (bool)this.CommonProperty["Border"] ? "1" : "0");
            xmlWriter.WriteAttributeString("ORDER", this.CommonProperty["Order"].ToString());
            xmlWriter.WriteAttributeString("DISABLED", (bool)this.CommonProperty["Enabled"] ? "0" : "1");
            WriteEventHandlers(xmlWriter, configurationForm);
            xmlWriter.WriteEndElement();
        }

        public override DesignElement CopyTo()
        {
            // The copy carries position and size but no CommonProperty.
            DesignHTMLDocument res = new DesignHTMLDocument(Id);
            res.Height = this.Height;
            res.Width = this.Width;
            res.X = this.X;
            res.Y = this.Y;
            return res;
        }
    }
}
