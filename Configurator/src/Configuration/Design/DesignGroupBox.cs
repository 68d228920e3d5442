/*
 * Represents a group box on a dialog panel. It builds a WinForms GroupBox for the visual designer
 * and writes the element as a GROUPBOX XML node. Position and size come from the base element's
 * fields, while caption, enabled state and order are read from the CommonProperty bag. The caption
 * is bound through the shared text cache, so it is rewritten when the dictionary content changes.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using Configurator.Configuration.FormElements;
using Configurator.UI.Utils;

namespace Configurator.Configuration.Design
{
    /// <summary>
    /// Графический элемент - группа
    /// </summary>
    [Serializable]
    public class DesignGroupBox : DesignElement, ISupportsContextHelp, IPropertyHelpBase
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="Id"></param>
        public DesignGroupBox(string Id) : base(Id)
        {
        }

        /// <summary>
        /// Возвращает визуальное представление, представляющее на визуальном конструкторе
        /// графический элемент
        /// </summary>
        /// <returns></returns>
        public override Control GetControl()
        {
            var gb = new GroupBox();
            gb.Name = Id;
            gb.Tag = this;
            gb.Left = X;
            gb.Top = Y;
            gb.Font = DefaultFont;

            // A stored size of -1 means unset: the control's default size is then copied into the
            // element instead of being applied to the control. Width starts at -1 in the base
            // class, and Height starts at 20, so only an explicit -1 height takes this path.
            if (m_Width == -1)
            {
                m_Width = gb.Width;
            }
            else
            {
                gb.Width = m_Width;
            }

            if (m_Height == -1)
            {
                m_Height = gb.Height;
            }
            else
            {
                gb.Height = m_Height;
            }

            // Without a property bag the group box keeps an empty caption and the control's
            // default enabled state.
            if (CommonProperty != null)
            {
                BindTextToView(gb, this);

                gb.Enabled = (bool) CommonProperty["Enabled"];
            }

            return gb;
        }

        /// <summary>
        /// Сериализует графический элемент в поток xml
        /// </summary>
        /// <param name="xmlWriter"></param>
        /// <param name="configurationForm">Описатель диалоговой панели текущей конфигурации</param>
        public override void WriteXml(XmlWriter xmlWriter, ConfigurationForm configurationForm)
        {
            xmlWriter.WriteStartElement("GROUPBOX");
            xmlWriter.WriteAttributeString("ID", Id);
            xmlWriter.WriteAttributeString("L", X.ToString());
            // T is RealPosition, which is Y minus the parent's scroll offset when the parent is a
            // scroll box. A box at Y 300 in a scroll box scrolled by 100 is saved with T 100. L is
            // X unchanged.
            xmlWriter.WriteAttributeString("T", RealPosition.ToString());
            xmlWriter.WriteAttributeString("W", Width.ToString());
            xmlWriter.WriteAttributeString("H", Height.ToString());
            xmlWriter.WriteAttributeString("ORDER", CommonProperty["Order"].ToString());
            // DISABLED is the inverse of Enabled, so an enabled box writes "0".
            xmlWriter.WriteAttributeString("DISABLED", ((bool) (CommonProperty["Enabled"])) ? "0" : "1");
            // Only Text and Dictionary views write a caption attribute. Any other view type writes
            // neither TEXT nor DICT.
            if ((CommonProperty["View"] as View).Type == ViewType.Text)
                xmlWriter.WriteAttributeString("TEXT", (CommonProperty["View"] as View).Value);
            else if ((CommonProperty["View"] as View).Type == ViewType.Dictionary)
                xmlWriter.WriteAttributeString("DICT", (CommonProperty["View"] as View).Value);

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
            return new DesignGroupBox(this.Id)
                   {
                       Height = this.Height,
                       Width = this.Width,
                       X = this.X,
                       Y = this.Y
                   };
        }

        public HelpCommand GetCommand()
        {
            return HelpCommand.CreateTopicCommand("GroupBox");
        }

        public string PropertyHelpBasePath
        {
            get { return "Configurator.FormElements.GroupBox"; }
        }
    }
}
