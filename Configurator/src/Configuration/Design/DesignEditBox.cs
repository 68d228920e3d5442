/*
 * Design-time model of a text input field. GetControl turns the element into a WinForms TextBox
 * for the designer surface and, when CommonProperty is present, applies its alignment, password,
 * read-only and casing settings. WriteXml serializes the field as an EDIT node whose attributes
 * mirror those settings plus several fixed flags. Numeric and text fields write different length
 * attributes, and event handlers are written inside the node before it is closed.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using Configurator.UI.Utils;

namespace Configurator.Configuration.Design
{
    [Serializable]
    public class DesignEditBox : DesignElement, ISupportsContextHelp, IPropertyHelpBase
    {
        public DesignEditBox(string Id) : base(Id) { }

        #region DesignElement Members
        public override System.Windows.Forms.Control GetControl()
        {
            System.Windows.Forms.TextBox editBox = new TextBox();
            editBox.Name = Id;
            editBox.Tag = this;
            editBox.Left = X;
            editBox.Top = Y;
            editBox.Font = DefaultFont;
            // A value of -1 means no width was set yet, so the TextBox default is kept and
            // recorded in m_Width.
            if (m_Width == -1)
                m_Width = editBox.Width;
            else
                editBox.Width = m_Width;

            // Without CommonProperty, only geometry and font are applied and the box stays
            // single-line.
            if (CommonProperty != null)
            {
                BindTextToView(editBox, this);
                editBox.Enabled = (bool)CommonProperty["Enabled"];
                // The designer preview is always multiline regardless of IsMultiline, which only
                // reaches the XML. A single-line WinForms TextBox sizes its height to the font, so
                // this must come before the height assignment at the end.
                editBox.Multiline = true;
                // Any value other than the three listed leaves the TextBox at its default left
                // alignment; the casing switch below behaves the same way.
                switch ((TextAlign)CommonProperty["TextAlign"])
                {
                    case TextAlign.Left:
                        {
                            editBox.TextAlign = HorizontalAlignment.Left;
                            break;
                        }
                    case TextAlign.Right:
                        {
                            editBox.TextAlign = HorizontalAlignment.Right;
                            break;
                        }
                    case TextAlign.Center:
                        {
                            editBox.TextAlign = HorizontalAlignment.Center;
                            break;
                        }
                }

                // Masking with '*' is applied only when IsPassword is true; otherwise PasswordChar
                // is not touched.
                if ((bool)CommonProperty["IsPassword"])
                {
                    editBox.PasswordChar = '*';
                }
                editBox.ReadOnly = (bool)CommonProperty["IsReadOnly"];
                switch ((CharacterCase)CommonProperty["CharacterCase"])
                {
                    case CharacterCase.Normal:
                        {
                            editBox.CharacterCasing = CharacterCasing.Normal;
                            break;
                        }
                    case CharacterCase.Upper:
                        {
                            editBox.CharacterCasing = CharacterCasing.Upper;
                            break;
                        }
                    case CharacterCase.Lower:
                        {
                            editBox.CharacterCasing = CharacterCasing.Lower;
                            break;
                        }
                }
            }

            // This uses the same -1 rule as width. It runs after Multiline was set so that a
            // stored height can take effect.
            if (m_Height == -1)
                m_Height = editBox.Height;
            else
                editBox.Height = m_Height;
            return editBox;
        }
        /// <summary>
        /// Expects CommonProperty to be set, because unlike GetControl it reads entries without a
        /// null check.
        /// </summary>
        public override void WriteXml(System.Xml.XmlWriter xmlWriter, ConfigurationForm configurationForm)
        {
            xmlWriter.WriteStartElement("EDIT");
            xmlWriter.WriteAttributeString("ID", Id);
            xmlWriter.WriteAttributeString("L", X.ToString());
            xmlWriter.WriteAttributeString("T", RealPosition.ToString());
            xmlWriter.WriteAttributeString("W", Width.ToString());
            xmlWriter.WriteAttributeString("H", Height.ToString());
            xmlWriter.WriteAttributeString("MULTILINE", ((bool)CommonProperty["IsMultiline"]) ? "1" : "0");
            xmlWriter.WriteAttributeString("PASSWORD", ((bool)CommonProperty["IsPassword"]) ? "1" : "0");
            xmlWriter.WriteAttributeString("DISABLED", ((bool)CommonProperty["Enabled"] == true) ? "0" : "1");
            xmlWriter.WriteAttributeString("READONLY", ((bool)CommonProperty["IsReadOnly"] == true) ? "1" : "0");
            // These five flags are always written with the same constant values and do not depend
            // on any property.
            xmlWriter.WriteAttributeString("WANTRETURN", "1");
            xmlWriter.WriteAttributeString("BORDER", "1");
            xmlWriter.WriteAttributeString("NOHIDESEL", "0");
            xmlWriter.WriteAttributeString("AUTOVSCROLL", "1");
            xmlWriter.WriteAttributeString("AUTOHSCROLL", "1");
            xmlWriter.WriteAttributeString("ORDER", CommonProperty["Order"].ToString());

            // At most one of LEFT, RIGHT or CENTER is written, each with value 1.
            if ((TextAlign)CommonProperty["TextAlign"] == TextAlign.Left)
            {
                xmlWriter.WriteAttributeString("LEFT", "1");
            }
            else if ((TextAlign)CommonProperty["TextAlign"] == TextAlign.Right)
            {
                xmlWriter.WriteAttributeString("RIGHT", "1");
            }
            else if ((TextAlign)CommonProperty["TextAlign"] == TextAlign.Center)
            {
                xmlWriter.WriteAttributeString("CENTER", "1");
            }

            // Normal casing writes neither LOWERCASE nor UPPERCASE.
            if ((CharacterCase)CommonProperty["CharacterCase"] == CharacterCase.Lower)
            {
                xmlWriter.WriteAttributeString("LOWERCASE", "1");
            }
            else if ((CharacterCase)CommonProperty["CharacterCase"] == CharacterCase.Upper)
            {
                xmlWriter.WriteAttributeString("UPPERCASE", "1");
            }

            // A numeric field adds SIGN and MAXFRACTLEN, and a text field adds MAXSTRINGLEN
            // instead. For example, Number true with Sign false gives NUMBER=1, SIGN=0 and
            // MAXFRACTLEN, with no MAXSTRINGLEN.
            xmlWriter.WriteAttributeString("NUMBER", ((bool)CommonProperty["Number"]) ? "1" : "0");
            if ((bool)CommonProperty["Number"])
            {
                xmlWriter.WriteAttributeString("SIGN", ((bool)CommonProperty["Sign"]) ? "1" : "0");
                xmlWriter.WriteAttributeString("MAXFRACTLEN", CommonProperty["MaxFractLen"].ToString());
            }
            else
            {
                xmlWriter.WriteAttributeString("MAXSTRINGLEN", CommonProperty["MaxStringLen"].ToString());
            }

            // DATASOURCE is omitted when null or empty, as in the date-time picker.
            if (!string.IsNullOrEmpty((string)CommonProperty["DataSource"]))
            {
                xmlWriter.WriteAttributeString("DATASOURCE", (string)CommonProperty["DataSource"]);
            }
            WriteEventHandlers(xmlWriter, configurationForm);

            xmlWriter.WriteEndElement();
        }
        #endregion
        #region CopyTo
        /// <summary>
        /// Copies identity and geometry only; the copy starts with no CommonProperty.
        /// </summary>
        public override DesignElement CopyTo()
        {
            DesignElement EditBox = new DesignEditBox(base.Id);
            EditBox.Height = Height;
            EditBox.Width = Width;
            EditBox.X = X;
            EditBox.Y = Y;
            return EditBox;
        }
        #endregion
        /// <summary>
        /// Команда Help.NET для открытия темы из справки о компоненте "Поле ввода"
        /// </summary>
        /// <returns></returns>
        public HelpCommand GetCommand()
        {
            return HelpCommand.CreateTopicCommand(@"EditBox");
        }
        public string PropertyHelpBasePath
        {
            get { return @"Configurator.FormElements.EditBox"; }
        }
    }
}
