/*
 * Models a button on a designed form in two ways: GetControl builds a WinForms Button at the
 * element's X and Y for the design surface, and WriteXml writes a BUTTON XML element from the same
 * geometry and CommonProperty values. CopyTo returns a new button with the same Id and geometry,
 * and the two interface members point context help and property help at button topics.
 */
using System;
using System.Windows.Forms;
using Configurator.UI.Utils;

namespace Configurator.Configuration.Design
{
    [Serializable]
    public class DesignButton : DesignElement, ISupportsContextHelp, IPropertyHelpBase
    {
        public DesignButton(string Id)
            : base(Id)
        {
        }

        public override Control GetControl()
        {
            // Create dialog element
            Button b = new Button();
            b.Name = Id;
            b.Tag = this;
            b.Left = X;
            b.Top = Y;
            b.Font = DefaultFont;

            // Set properties
            if (m_Width == -1)
                m_Width = b.Width;
            else
                b.Width = m_Width;
            // As with the width just above, -1 means unset. The control's default height is copied
            // into the element so a later WriteXml writes a real number, and any other value is
            // applied to the control.
            if (m_Height == -1)
                m_Height = b.Height;
            else
                b.Height = m_Height;

            // Without CommonProperty the control keeps its default text and stays enabled.
            if (CommonProperty != null)
            {
                BindTextToView(b, this);
                b.Enabled = (bool) CommonProperty["Enabled"];
            }

            return b;
        }

        public override void WriteXml(System.Xml.XmlWriter xmlWriter, ConfigurationForm configurationForm)
        {
            xmlWriter.WriteStartElement("BUTTON");

            xmlWriter.WriteAttributeString("ID", Id);
            xmlWriter.WriteAttributeString("L", X.ToString());
            // The top coordinate is written from RealPosition, not from Y.
            xmlWriter.WriteAttributeString("T", RealPosition.ToString());
            xmlWriter.WriteAttributeString("W", Width.ToString());
            xmlWriter.WriteAttributeString("H", Height.ToString());
            xmlWriter.WriteAttributeString("ORDER", CommonProperty["Order"].ToString());
            // DISABLED inverts the Enabled entry, so an enabled button writes 0 and a disabled one
            // writes 1.
            xmlWriter.WriteAttributeString("DISABLED", ((bool) CommonProperty["Enabled"]) ? "0" : "1");

            // A text view writes TEXT and a dictionary view writes DICT; a view of any other type
            // writes neither attribute.
            if ((CommonProperty["View"] as View).Type == ViewType.Text)
            {
                xmlWriter.WriteAttributeString("TEXT", (CommonProperty["View"] as View).Value);
            }
            else
                if ((CommonProperty["View"] as View).Type == ViewType.Dictionary)
                {
                    xmlWriter.WriteAttributeString("DICT", (CommonProperty["View"] as View).Value);
                }

            // This is called before WriteEndElement, so whatever it writes ends up inside the
            // BUTTON element.
            WriteEventHandlers(xmlWriter, configurationForm);
            xmlWriter.WriteEndElement();
        }

        public override DesignElement CopyTo()
        {
            // Only Id and geometry are set in the initializer.
            return new DesignButton(Id) {Height = Height, Width = Width, X = X, Y = Y};
        }

        #region ISupportsContextHelp Members

        public HelpCommand GetCommand()
        {
            return HelpCommand.CreateTopicCommand("Button");
        }

        #endregion

        #region IPropertyHelpBase Members

        public string PropertyHelpBasePath
        {
            get { return "Configurator.FormElements.Button"; }
        }

        #endregion
    }
}
