/*
 * Design element for a drawing box: GetControl builds a PictureBox that paints a fixed resource
 * image and is sized from the stored geometry, WriteXml emits it as a DRAWINGBOX element, and
 * CopyTo duplicates its position and size.
 */
using Configurator.Properties;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Configurator.Configuration.Design
{
    [Serializable]
    public class DesignDrawingBox : DesignElement
    {
        public DesignDrawingBox(string Id)
            : base(Id)
        { }

        public override Control GetControl()
        {
            PictureBox pb = new PictureBox();
            pb.Paint += pb_Paint;
            pb.Name = this.Id;
            pb.Tag = this;
            // Border here and the XML attributes later cast CommonProperty values directly, so
            // CommonProperty must be set before GetControl or WriteXml is called.
            pb.BorderStyle = (bool)this.CommonProperty["Border"] ? BorderStyle.FixedSingle : BorderStyle.None;
            pb.Left = this.X;
            pb.Top = this.Y;
            pb.Font = DefaultFont;
            // A stored size of -1 means unset: the PictureBox's default size is written back into
            // the element, otherwise the stored size is applied to the control; height follows the
            // same rule.
            if (this.m_Width == -1)
            {
                this.m_Width = pb.Width;
            }
            else
            {
                pb.Width = this.m_Width;
            }
            if (this.m_Height == -1)
            {
                this.m_Height = pb.Height;
            }
            else
            {
                pb.Height = this.m_Height;
            }
            return pb;
        }

        void pb_Paint(object sender, PaintEventArgs e)
        {
            // The resource image is drawn unscaled at offset 5,5 whatever the box's size.
            e.Graphics.DrawImageUnscaled(Configurator.Properties.Resources.drawingBox, 5, 5);
        }

        public override void WriteXml(System.Xml.XmlWriter xmlWriter, ConfigurationForm configurationForm)
        {
            xmlWriter.WriteStartElement("DRAWINGBOX");
            xmlWriter.WriteAttributeString("ID", this.Id);
            xmlWriter.WriteAttributeString("L", this.X.ToString());
            xmlWriter.WriteAttributeString("T", this.RealPosition.ToString());
            xmlWriter.WriteAttributeString("W", this.Width.ToString());
            xmlWriter.WriteAttributeString("H", this.Height.ToString());
            xmlWriter.WriteAttributeString("ORDER", this.CommonProperty["Order"].ToString());
            // DISABLED is the inverse of Enabled: an enabled box writes "0".
            xmlWriter.WriteAttributeString("DISABLED", (bool)this.CommonProperty["Enabled"] ? "0" : "1");
            xmlWriter.WriteAttributeString("BORDER", (bool)this.CommonProperty["Border"] ? "1" : "0");
            xmlWriter.WriteAttributeString("LINECOLOR", ((int)CommonProperty["LineColor"]).ToString());
            xmlWriter.WriteAttributeString("LINEWIDTH", ((int)CommonProperty["LineWidth"]).ToString());
            WriteEventHandlers(xmlWriter, configurationForm);
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Only position and size are copied; this method gives the copy no CommonProperty.
        /// </summary>
        public override DesignElement CopyTo()
        {
            DesignDrawingBox res = new DesignDrawingBox(Id);
            res.Height = this.Height;
            res.Width = this.Width;
            res.X = this.X;
            res.Y = this.Y;
            return res;
        }

    }
}
