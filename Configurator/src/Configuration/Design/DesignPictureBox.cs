using Configurator.Properties;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Configurator.Configuration.Design
{
    /// <summary>
    /// Design-time placeholder for a picture, drawn with a fixed glyph.
    /// </summary>
    [Serializable]
    class DesignPictureBox : DesignElement
    {
        public DesignPictureBox(string Id) : base(Id) { }

        public override Control GetControl()
        {
            PictureBox pb = new PictureBox();
            pb.Paint += picture_Paint;
            pb.Name = this.Id;
            pb.BorderStyle = this.CommonProperty != null && (bool)(this.CommonProperty["Border"]) ? BorderStyle.FixedSingle : BorderStyle.None;
            pb.Tag = this;
            pb.Left = this.X;
            pb.Top = this.Y;
            // A size of -1 takes the control's default size, which is stored back; otherwise the
            // stored size is applied.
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
            if (this.CommonProperty != null)
            {
                pb.Enabled = (bool)this.CommonProperty["Enabled"];
            }

            return pb;
        }

        private void picture_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawImageUnscaled(Configurator.Properties.Resources.picturecontrol, 5, 5);
        }

        public override void WriteXml(System.Xml.XmlWriter xmlWriter, ConfigurationForm configurationForm)
        {
            xmlWriter.WriteStartElement("PICTUREBOX");
            xmlWriter.WriteAttributeString("ID", this.Id);
            xmlWriter.WriteAttributeString("L", this.X.ToString());
            xmlWriter.WriteAttributeString("T", this.RealPosition.ToString());
            xmlWriter.WriteAttributeString("W", this.Width.ToString());
            xmlWriter.WriteAttributeString("H", this.Height.ToString());
            xmlWriter.WriteAttributeString("ORDER", this.CommonProperty["Order"].ToString());
            // DISABLED holds the inverse of Enabled.
            xmlWriter.WriteAttributeString("DISABLED", (bool)this.CommonProperty["Enabled"] ? "0" : "1");
            xmlWriter.WriteAttributeString("BORDER", (bool)this.CommonProperty["Border"] ? "1" : "0");
            WriteEventHandlers(xmlWriter, configurationForm);
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Copies only the Id, position and size.
        /// </summary>
        public override DesignElement CopyTo()
        {
            DesignPictureBox res = new DesignPictureBox(Id);
            res.Height = this.Height;
            res.Width = this.Width;
            res.X = this.X;
            res.Y = this.Y;
            return res;
        }
    }
}
