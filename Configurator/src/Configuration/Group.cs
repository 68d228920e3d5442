/*
 * Represents the fixed, non-deletable groups (elements, images, dictionaries, icons, fonts) whose
 * identity comes entirely from GroupType. Id, localized Text, tree icon, XML element name and help
 * topic are each chosen by switching on that value. For a type outside these cases, Id and Text
 * are empty, the tree node is left as the base built it, WriteXml writes a GROUP element, and no
 * help is offered.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using Configurator.UI.Utils;

namespace Configurator.Configuration
{
    public class Group : ConfigurationNode, ISupportsContextHelp
    {
        #region Variables

        /// <summary>
        /// The only state here. Every read-only member below derives from it.
        /// </summary>
        GroupType m_GroupType;

        #endregion

        #region Constructors
        public Group() { }

        /// <summary>
        /// Only a getter is overridden. The value is fixed per type, for example "Images" for
        /// GroupType.Images.
        /// </summary>
        public override string Id
        {
            get
            {
                switch (m_GroupType)
                {
                    case GroupType.CatalogElements:
                        return "Elements";
                    case GroupType.Images:
                        return "Images";
                    case GroupType.Dictionaries:
                        return "Dictionaries";
                    case GroupType.Icons:
                        return "Icons";
                    case GroupType.Fonts:
                        return "Fonts";
                    default:
                        return "";
                }
            }
        }

        public override string Text
        {
            get
            {
                // Labels come from the current tree language, so they follow a language switch on
                // the next read.
                var treeLang = ConfigurationTreeLanguage.GetCurrentLanguage();
                switch (m_GroupType)
                {
                    case GroupType.Images:
                        return treeLang.Images;
                    case GroupType.Dictionaries:
                        return treeLang.Dictionaries;
                    case GroupType.Icons:
                        return treeLang.Icons;
                    case GroupType.Fonts:
                        return treeLang.Fonts;
                    case GroupType.CatalogElements:
                        return treeLang.CatalogElements;
                    default:
                        return "";
                }
            }
        }


        public override bool CanDelete => false;

        /// <summary>
        /// Assigns the field directly, so no change notification is raised during construction.
        /// </summary>
        public Group(GroupType Type)
        {
            m_GroupType = Type;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Serialized as an XML attribute by XmlSerializer. The setter raises OnChanged(false) on
        /// every assignment, even when the value is unchanged.
        /// </summary>
        [XmlAttribute]
        public GroupType GroupType
        {
            get { return m_GroupType; }
            set
            {
                m_GroupType = value;
                OnChanged(false);
            }
        }

        #endregion

        #region ConfigurationNode Members

        public override TreeNode GetTreeNode()
        {

            // The base builds the node first; this switch then overwrites the icon and text per
            // group type.
            TreeNode node = base.GetTreeNode();

            switch (m_GroupType)
            {
                case GroupType.CatalogElements:
                    node.ImageIndex = 37;
                    node.SelectedImageIndex = 37;
                    node.Text = ConfigurationTreeLanguage.GetCurrentLanguage().CatalogElements;
                    break;
                case GroupType.Images:
                    node.ImageIndex = 41;
                    node.SelectedImageIndex = 41;
                    node.Text = ConfigurationTreeLanguage.GetCurrentLanguage().Images;
                    break;
                case GroupType.Dictionaries:
                    node.ImageIndex = 43;
                    node.SelectedImageIndex = 43;
                    node.Text = ConfigurationTreeLanguage.GetCurrentLanguage().Dictionaries;
                    break;
                case GroupType.Icons:
                    // Images and Icons share icon index 41.
                    node.ImageIndex = 41;
                    node.SelectedImageIndex = 41;
                    node.Text = ConfigurationTreeLanguage.GetCurrentLanguage().Icons;
                    break;
                case GroupType.Fonts:
                    node.ImageIndex = 47;
                    node.SelectedImageIndex = 47;
                    node.Text = ConfigurationTreeLanguage.GetCurrentLanguage().Fonts;
                    break;
            }
            return node;
        }

        /// <summary>
        /// Writes one wrapper element per group type, with each child writing its own element
        /// inside it.
        /// </summary>
        public override void WriteXml(XmlWriter xmlWriter)
        {
            string element = "";

            switch (m_GroupType)
            {
                case GroupType.CatalogElements:
                    element = "ELEMENTS";
                    break;
                case GroupType.Images:
                    element = "IMAGES";
                    break;
                case GroupType.Dictionaries:
                    element = "DICTIONARIES";
                    break;
                case GroupType.Icons:
                    element = "ICONS";
                    break;
                case GroupType.Fonts:
                    element = "FONTS";
                    break;
                default:
                    element = "GROUP";
                    break;
            }
            xmlWriter.WriteStartElement(element);

            foreach (INode node in Nodes)
                ((ConfigurationNode)node).WriteXml(xmlWriter);
            xmlWriter.WriteEndElement();
        }

        #endregion

        #region ISupportsContextHelp Members

        /// <summary>
        /// Only the Dictionaries and Icons groups have help topics; the other types return null.
        /// </summary>
        public HelpCommand GetCommand()
        {
            switch (m_GroupType)
            {
                case GroupType.Dictionaries:
                    return HelpCommand.CreateTopicCommand("Dictionary");
                case GroupType.Icons:
                    return HelpCommand.CreateTopicCommand("Icons");
            }
            return null;
        }
        #endregion
    }
}
