/*
 * Represents a static text label on a dialog panel. It builds a WinForms Label for the visual
 * designer and writes the element as a STATIC XML node. Enabled, Border, TextAlign, NoPrefix,
 * Order and View are all read from the CommonProperty bag without a null check, so the bag must be
 * set before GetControl or WriteXml is called. The label text goes through the shared text cache
 * and follows dictionary changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Configurator.Configuration.FormElements;
using Configurator.UI.Utils;

namespace Configurator.Configuration.Design
{
    /// <summary>
    /// Тип  представляющий графический элемент - лейбл
    /// </summary>
    [Serializable]
    public class DesignLabel : DesignElement, ISupportsContextHelp, IPropertyHelpBase
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="Id"></param>
        public DesignLabel(string Id) : base(Id)
        {
        }

        /// <summary>
        /// Возвращает визуальное представление, представляющее на визуальном конструкторе
        /// графический элемент
        /// </summary>
        /// <returns></returns>
        public override Control GetControl()
        {
            var label = new Label();

            label.Tag = this;
            label.Name = Id;
            label.Left = X;
            label.Top = Y;
            label.Font = DefaultFont;

            // A stored size of -1 means unset: the Label's default size is copied into the element
            // rather than applied to the control.
            if (m_Width == -1)
            {
                m_Width = label.Width;
            }
            else
            {
                label.Width = m_Width;
            }
            if (m_Height == -1)
            {
                m_Height = label.Height;
            }
            else
            {
                label.Height = m_Height;
            }

            // Fills the text now and registers the label in the static cache, which holds only a
            // weak reference to it. The text is rewritten whenever the dictionary content changes.
            BindTextToView(label, this);

            // These values are unboxed with direct casts, so the bag must hold a bool or TextAlign
            // under each key. A TextAlign other than Left, Center or Right leaves the Label's
            // default alignment.
            label.Enabled = (bool) CommonProperty["Enabled"];

            if ((bool) CommonProperty["Border"] == false)
                label.BorderStyle = BorderStyle.None;
            else
                label.BorderStyle = BorderStyle.FixedSingle;

            // Выравнивание текста
            if ((TextAlign) CommonProperty["TextAlign"] == TextAlign.Left)
                label.TextAlign = ContentAlignment.TopLeft;
            else if ((TextAlign) CommonProperty["TextAlign"] == TextAlign.Center)
                label.TextAlign = ContentAlignment.TopCenter;
            else if ((TextAlign) CommonProperty["TextAlign"] == TextAlign.Right)
                label.TextAlign = ContentAlignment.TopRight;
            // With NoPrefix true, UseMnemonic is off, so an ampersand is shown literally instead
            // of underlining the next character.
            label.UseMnemonic = !((bool) CommonProperty["NoPrefix"]);
            return label;
        }

        /// <summary>
        /// Сериализует графический элемент в поток xml
        /// </summary>
        /// <param name="xmlWriter"></param>
        /// <param name="configurationForm">Описатель диалоговой панели текущей конфигурации</param>
        public override void WriteXml(XmlWriter xmlWriter, ConfigurationForm configurationForm)
        {
            xmlWriter.WriteStartElement("STATIC");
            xmlWriter.WriteAttributeString("ID", Id);
            xmlWriter.WriteAttributeString("L", X.ToString());
            // T is RealPosition, so for a label inside a scroll box the current scroll offset is
            // subtracted from Y.
            xmlWriter.WriteAttributeString("T", RealPosition.ToString());
            xmlWriter.WriteAttributeString("W", Width.ToString());
            xmlWriter.WriteAttributeString("H", Height.ToString());
            // DISABLED is the inverse of Enabled, while BORDER writes Border as it is.
            xmlWriter.WriteAttributeString("DISABLED", ((bool) (CommonProperty["Enabled"])) ? "0" : "1");
            xmlWriter.WriteAttributeString("BORDER", ((bool) CommonProperty["Border"]) ? "1" : "0");
            xmlWriter.WriteAttributeString("ORDER", CommonProperty["Order"].ToString());
            if (((View) CommonProperty["View"]).Type == ViewType.Text)
                xmlWriter.WriteAttributeString("TEXT", ((View) CommonProperty["View"]).Value);
            else
                if (((View) CommonProperty["View"]).Type == ViewType.Dictionary)
                    xmlWriter.WriteAttributeString("DICT", ((View) CommonProperty["View"]).Value);
            // At most one of LEFT, CENTER or RIGHT is written, with the value "1". Any other
            // alignment writes none of them.
            if ((TextAlign) CommonProperty["TextAlign"] == TextAlign.Left)
                xmlWriter.WriteAttributeString("LEFT", "1");
            else
                if ((TextAlign) CommonProperty["TextAlign"] == TextAlign.Center)
                    xmlWriter.WriteAttributeString("CENTER", "1");
                else
                    if ((TextAlign) CommonProperty["TextAlign"] == TextAlign.Right)
                        xmlWriter.WriteAttributeString("RIGHT", "1");

            xmlWriter.WriteAttributeString("NOPREFIX", ((bool) CommonProperty["NoPrefix"]) ? "1" : "0");
            // LEFTNOWORDWRAP is written as "0" whatever the properties hold.
            xmlWriter.WriteAttributeString("LEFTNOWORDWRAP", "0");

            // Handler attributes come after the fixed ones and before the element closes. They are
            // looked up in the form by this label's Id.
            WriteEventHandlers(xmlWriter, configurationForm);
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Returns copy an existing control object
        /// </summary>
        /// <returns></returns>
        public override DesignElement CopyTo()
        {
            // Only Id, size and position carry over. The copy has no CommonProperty and no Parent.
            return new DesignLabel(Id)
                   {
                       Height = this.Height,
                       Width = this.Width,
                       X = this.X,
                       Y = this.Y
                   };
        }

        public HelpCommand GetCommand()
        {
            return HelpCommand.CreateTopicCommand("Label");
        }

        public string PropertyHelpBasePath
        {
            get { return "Configurator.FormElements.Label"; }
        }
    }
}
