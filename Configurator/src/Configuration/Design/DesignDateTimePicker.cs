/*
 * Design-time model of a date-time picker on a configuration form. GetControl builds a WinForms
 * DateTimePicker from the stored position, size and CommonProperty values. WriteXml emits the
 * element as a DATETIME node and writes its event handlers before closing it. CopyTo clones
 * identity and geometry only, and the two help members supply a topic name and a property-help
 * path.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Configurator.Configuration.FormElements.Resize;
using Configurator.UI.Utils;

namespace Configurator.Configuration.Design
{
    [Serializable]
    internal class DesignDateTimePicker : DesignElement, ISupportsContextHelp, IPropertyHelpBase
    {
        public DesignDateTimePicker(string Id) : base(Id) { }

        #region DesignElement Members

        public override System.Windows.Forms.Control GetControl()
        {
            System.Windows.Forms.DateTimePicker DateTimePicker = new DateTimePicker();
            DateTimePicker.Name = Id;
            DateTimePicker.Tag = this;
            DateTimePicker.Left = X;
            DateTimePicker.Top = Y;
            DateTimePicker.Font = DefaultFont;
            // A value of -1 means the size was never set. In that case the picker's default size
            // is taken and saved back into the field so that it is stored from then on; otherwise
            // the stored size is applied to the control.
            if (m_Width == -1)
                m_Width = DateTimePicker.Width;
            else
                DateTimePicker.Width = m_Width;
            if (m_Height == -1)
                m_Height = DateTimePicker.Height;
            else
                ElementSizeVaryingExt.HeightByFont(DateTimePicker, m_Height);
            // CommonProperty must hold Enabled as a bool, because the unboxing cast throws for any
            // other type. The picker always uses a custom format string taken from the
            // CustomFormat entry.
            DateTimePicker.Enabled = (bool)CommonProperty["Enabled"];
            DateTimePicker.Format = DateTimePickerFormat.Custom;
            DateTimePicker.CustomFormat = CommonProperty["CustomFormat"].ToString();
            return DateTimePicker;
        }

        public override void WriteXml(XmlWriter xmlWriter, ConfigurationForm configurationForm)
        {
            xmlWriter.WriteStartElement("DATETIME");
            xmlWriter.WriteAttributeString("ID", Id);
            xmlWriter.WriteAttributeString("L", X.ToString());
            // T comes from RealPosition, not from Y, which GetControl uses for on-screen
            // placement.
            xmlWriter.WriteAttributeString("T", RealPosition.ToString());
            xmlWriter.WriteAttributeString("W", Width.ToString());
            xmlWriter.WriteAttributeString("H", Height.ToString());
            // DISABLED is the inverse of Enabled: true writes 0 and false writes 1. The other
            // three flags write 1 for true.
            xmlWriter.WriteAttributeString("DISABLED", ((bool)CommonProperty["Enabled"] == true) ? "0" : "1");
            xmlWriter.WriteAttributeString("BORDER", ((bool)CommonProperty["Border"] == true) ? "1" : "0");
            xmlWriter.WriteAttributeString("TIME", ((bool)CommonProperty["ShowTime"] == true) ? "1" : "0");
            xmlWriter.WriteAttributeString("FULLYEAR", ((bool)CommonProperty["FullYear"] == true) ? "1" : "0");
            xmlWriter.WriteAttributeString("ORDER", CommonProperty["Order"].ToString());
            // DATASOURCE is left out entirely when the data source is null or empty.
            if (!string.IsNullOrEmpty((string)CommonProperty["DataSource"]))
            {
                xmlWriter.WriteAttributeString("DATASOURCE", (string)CommonProperty["DataSource"]);
            }

            // Handlers are written while the DATETIME element is still open, so they belong to it.
            WriteEventHandlers(xmlWriter, configurationForm);

            xmlWriter.WriteEndElement();
        }
        #endregion
        #region CopyTo

        /// <summary>
        /// Only Id, size and position are copied; CommonProperty is not carried over to the new
        /// element.
        /// </summary>
        public override DesignElement CopyTo()
        {
            DesignElement DateTimePicker = new DesignDateTimePicker(base.Id);
            DateTimePicker.Height = Height;
            DateTimePicker.Width = Width;
            DateTimePicker.X = X;
            DateTimePicker.Y = Y;
            return DateTimePicker;
        }
        #endregion

        public HelpCommand GetCommand()
        {
            return HelpCommand.CreateTopicCommand(@"DateTimePicker");
        }
        public string PropertyHelpBasePath
        {
            get { return @"Configurator.FormElements.DateTimePicker"; }
        }
    }
}
