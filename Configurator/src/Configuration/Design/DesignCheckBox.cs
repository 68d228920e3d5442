/*
 * Models a check box on a designed form: GetControl builds a WinForms CheckBox for the design
 * surface, and WriteXml serializes the same element as a CHECKBOX XML element. Both read the View,
 * Enabled, Checked, TextAlign and CheckAlign entries of CommonProperty, so those entries must be
 * present before either method is called. CopyTo makes a new check box with the same Id and
 * geometry, and the help members point at check-box topics.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Configurator.Configuration.Design;
using Configurator.UI.Utils;

namespace Configurator.Configuration.Design
{
    [Serializable]
    internal class DesignCheckBox : DesignElement, ISupportsContextHelp, IPropertyHelpBase
    {
        public DesignCheckBox(string Id)
            : base(Id)
        {
        }


        /// <summary>
        /// Generates an appropriate control for Windows forms.
        /// </summary>
        public override Control GetControl()
        {
            CheckBox control = new CheckBox();
            control.Name = Id;
            control.Tag = this;
            control.Left = X;
            control.Top = Y;
            control.Font = DefaultFont;

            // A stored size of -1 marks it as unset. The control's default size is then stored
            // back into the element so serialization writes a real number, and any other stored
            // value sizes the control.
            if (m_Width == -1)
                m_Width = control.Width;
            else
                control.Width = m_Width;
            if (m_Height == -1)
                m_Height = control.Height;
            else
                control.Height = m_Height;

            DesignElement.BindTextToView(control, this);

            // The (bool) casts unbox directly, so these entries must hold booleans; a null or
            // other type throws here.
            control.Checked = (bool)CommonProperty["Checked"];
            control.Enabled = (bool)CommonProperty["Enabled"];
            // Only Left and Right are mapped to the middle of that side, and any other AlignType
            // leaves the CheckBox's default text alignment.
            if ((AlignType)CommonProperty["TextAlign"] == AlignType.Left)
                control.TextAlign = ContentAlignment.MiddleLeft;
            else
                if ((AlignType)CommonProperty["TextAlign"] == AlignType.Right)
                    control.TextAlign = ContentAlignment.MiddleRight;
            // The box position follows the same rule: Left or Right move the box to the middle of
            // that side, and anything else keeps the default.
            if ((AlignType)CommonProperty["CheckAlign"] == AlignType.Left)
                control.CheckAlign = ContentAlignment.MiddleLeft;
            else
                if ((AlignType)CommonProperty["CheckAlign"] == AlignType.Right)
                    control.CheckAlign = ContentAlignment.MiddleRight;

            return control;
        }

        /// <summary>
        /// Writes control as XML element.
        /// </summary>
        /// <param name="xmlWriter">XML writer.</param>
        /// <param name="configurationForm">Configuration form.</param>
        public override void WriteXml(XmlWriter xmlWriter, ConfigurationForm configurationForm)
        {
            xmlWriter.WriteStartElement("CHECKBOX");

            xmlWriter.WriteAttributeString("ID", Id);
            xmlWriter.WriteAttributeString("L", X.ToString());
            xmlWriter.WriteAttributeString("T", RealPosition.ToString());
            xmlWriter.WriteAttributeString("W", Width.ToString());
            xmlWriter.WriteAttributeString("H", Height.ToString());
            // DISABLED is the inverse of Enabled, while CHECKED below writes 1 for a checked box.
            xmlWriter.WriteAttributeString("DISABLED", ((bool) CommonProperty["Enabled"]) ? "0" : "1");
            xmlWriter.WriteAttributeString("ORDER", CommonProperty["Order"].ToString());

            if (((View)CommonProperty["View"]).Type == ViewType.Text)
            {
                xmlWriter.WriteAttributeString("TEXT", ((View)CommonProperty["View"]).Value);
            }
            else
                if (((View)CommonProperty["View"]).Type == ViewType.Dictionary)
                {
                    xmlWriter.WriteAttributeString("DICT", ((View)CommonProperty["View"]).Value);
                }

            xmlWriter.WriteAttributeString("CHECKED", ((bool)CommonProperty["Checked"]) ? "1" : "0");

            //Выравнивание
            if ((AlignType)CommonProperty["TextAlign"] == AlignType.Left)
                xmlWriter.WriteAttributeString("LEFT", "1");
            else
                if ((AlignType)CommonProperty["TextAlign"] == AlignType.Right)
                    xmlWriter.WriteAttributeString("RIGHT", "1");

            // RIGHTBOX records the box side, 0 for Left and 1 for Right, and is left out for other
            // values. Text alignment above is written as LEFT="1" or RIGHT="1", never both.
            if ((AlignType)CommonProperty["CheckAlign"] == AlignType.Left)
                xmlWriter.WriteAttributeString("RIGHTBOX", "0");
            else
                if ((AlignType)CommonProperty["CheckAlign"] == AlignType.Right)
                    xmlWriter.WriteAttributeString("RIGHTBOX", "1");

            // DATASOURCE is written only for a non-empty string, so a null or empty entry leaves
            // the attribute out.
            if (!string.IsNullOrEmpty((string)CommonProperty["DataSource"]))
            {
                xmlWriter.WriteAttributeString("DATASOURCE", (string)CommonProperty["DataSource"]);
            }

            // Handlers are written just before the element closes, so their output stays inside
            // CHECKBOX.
            WriteEventHandlers(xmlWriter, configurationForm);
            xmlWriter.WriteEndElement();
        }

        public override DesignElement CopyTo()
        {
            return new DesignCheckBox(Id)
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
            return HelpCommand.CreateTopicCommand("CheckBox");
        }

        #endregion

        #region IPropertyHelpBase Members

        public string PropertyHelpBasePath
        {
            get { return "Configurator.FormElements.CheckBox"; }
        }

        #endregion
    }
}
