/*
 * Models a drop-down list on a designed form: GetControl builds a read-only WinForms ComboBox
 * preview labelled with the element's Id, and WriteXml writes a MYFLATCB element. That element
 * holds geometry, flags, an optional data source, the event handlers and then the item list.
 * CopyTo returns a new combo box that shares only Id and geometry, and the help members name
 * combo-box topics.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using Configurator.Configuration.Design;
using Configurator.Configuration.FormElements;
using Configurator.Configuration.FormElements.Resize;
using Configurator.UI.Utils;

namespace Configurator.Configuration.Design
{
    [Serializable()]

    public class DesignComboBox : DesignElement, ISupportsContextHelp, IPropertyHelpBase
    {
        public DesignComboBox(string Id)
            : base(Id)
        {
        }

        /// <summary>
        /// Generates an appropriate control for Windows forms.
        /// </summary>
        public override Control GetControl()
        {
            // Create dialog element
            ComboBox cb = new ComboBox();
            cb.Name = Id;
            // DropDownList keeps the preview from being typed into. The bracketed Id is added
            // first, so selecting index 0 shows, for example, "[cbCity]" for an element with Id
            // cbCity.
            cb.DropDownStyle = ComboBoxStyle.DropDownList;
            cb.Items.Add("[" + Id + "]");
            // always label first
            cb.SelectedIndex = 0;
            cb.Tag = this;
            cb.Left = X;
            cb.Top = Y;
            cb.Font = DefaultFont;

            if (m_Width == -1)
                m_Width = cb.Width;
            else
                cb.Width = m_Width;
            // Width follows the usual -1 rule, but height does not. With -1 the control's current
            // height is passed to AdjustComboBoxHeight and m_Height stays -1; otherwise the stored
            // height is passed.
            if (m_Height == -1)
                cb.AdjustComboBoxHeight(cb.Height);
            else
                cb.AdjustComboBoxHeight(m_Height);

            // After this the list holds two entries: the bracketed Id at index 0, which stays
            // selected, and the plain Id at index 1.
            cb.Items.Add(Id);

            if (CommonProperty != null)
            {
                cb.Enabled = (bool)CommonProperty["Enabled"];
            }

            return cb;
        }

        /// <summary>
        /// Writes control as XML element.
        /// </summary>
        /// <param name="xmlWriter">XML writer.</param>
        /// <param name="configurationForm">Configuration form.</param>
        public override void WriteXml(XmlWriter xmlWriter, ConfigurationForm configurationForm)
        {
            xmlWriter.WriteStartElement("MYFLATCB");
            xmlWriter.WriteAttributeString("ID", Id);
            xmlWriter.WriteAttributeString("L", X.ToString());
            xmlWriter.WriteAttributeString("T", RealPosition.ToString());
            xmlWriter.WriteAttributeString("W", Width.ToString());
            xmlWriter.WriteAttributeString("H", Height.ToString());
            // DISABLED inverts Enabled and LEFTMARKER writes 1 when true. FLAT writes 0 when the
            // Flat entry is true and 1 when it is false.
            xmlWriter.WriteAttributeString("DISABLED", ((bool)CommonProperty["Enabled"]) ? "0" : "1");
            xmlWriter.WriteAttributeString("MAXDROPHEIGHT", CommonProperty["MaxDropHeight"].ToString());
            xmlWriter.WriteAttributeString("LEFTMARKER", ((bool)CommonProperty["LeftMarker"]) ? "1" : "0");
            xmlWriter.WriteAttributeString("FLAT", ((bool)CommonProperty["Flat"]) ? "0" : "1");
            xmlWriter.WriteAttributeString("ORDER", CommonProperty["Order"].ToString());

            if (!string.IsNullOrEmpty((string)CommonProperty["DataSource"]))
            {
                xmlWriter.WriteAttributeString("DATASOURCE", (string)CommonProperty["DataSource"]);
            }


            // Handlers are written before the items, so in the output they come ahead of the item
            // elements.
            WriteEventHandlers(xmlWriter, configurationForm);

            // Save list of items, if present
            if (CommonProperty["Items"] != null)
            {
                // Items get consecutive order values starting at 1000, so a list of three is
                // written with 1000, 1001 and 1002.
                int addOrder = 1000;
                foreach (ComboboxItem item in (IEnumerable<ComboboxItem>)CommonProperty["Items"])
                {
                    item.WriteXml(xmlWriter, addOrder++);
                }
            }

            xmlWriter.WriteEndElement();
        }

        public override DesignElement CopyTo()
        {
            return new DesignComboBox(Id)
                {
                    Height = Height,
                    Width = Width,
                    X = X,
                    Y = Y
                };
        }

        #region ISupportsContextHelp Members

        public HelpCommand GetCommand()
        {
            return HelpCommand.CreateTopicCommand("ComboBox");
        }

        #endregion

        #region IPropertyHelpBase Members

        public string PropertyHelpBasePath
        {
            get { return "Configurator.FormElements.ComboBox"; }
        }

        #endregion
    }
}
