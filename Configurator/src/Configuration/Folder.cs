/*
 * Implements a user folder that groups other configuration nodes. It carries a comment, a View and
 * a TextType, and each setter calls OnChanged(false). WriteXml writes a FOLDER element holding the
 * id and comment, then either a TEXT or a DICT attribute depending on the view type, and then the
 * XML of every child node in order.
 */
using System;
using System.Collections.Generic;
using Configurator.UI.Components.PropertyGridEx;
using System.ComponentModel;
using Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors;
using System.Windows.Forms;
using System.Xml;

namespace Configurator.Configuration
{
    public class Folder : ConfigurationNode
    {
        #region Variables

        private string m_Comment = "";
        /// <summary>
        /// Starts as a fresh View, so View.Type can be read in WriteXml even if never assigned.
        /// </summary>
        private View m_View = new View();
        private TextType m_TextType;

        #endregion

        #region Constructors

        public Folder()
        {
            m_ImgIndex = 39;
        }

        /// <summary>
        /// Only Name reaches the base constructor.
        /// </summary>
        public Folder(string Name, string Description)
            : base(Name)
        {
            m_ImgIndex = 39;
        }
        #endregion

        #region Properties

        [Property(DisplayName = "Prop_Comment", Category = "Prop_Identification", Description = "Prop_CommentDescription", Editor = typeof(MultilineStringEditor))]
        public string Comment
        {
            get => m_Comment;
            set
            {
                m_Comment = value;
                OnChanged(false);
            }
        }

        [Property(DisplayName = "Prop_View", Category = "Prop_Identification", Description = "Prop_RegisterObjectViewDescription", TypeConverter = typeof(ViewTypeConverter), Editor = typeof(DictionaryValueEditor), Order = 20)]
        public View View
        {
            get => m_View;
            set
            {
                m_View = value;
                OnChanged(false);
            }
        }

        /// <summary>
        /// Not written by WriteXml.
        /// </summary>
        public TextType TextType
        {
            get => m_TextType;
            set
            {
                m_TextType = value;
                OnChanged(false);
            }
        }

        #endregion

        #region Functions

        public override TreeNode GetTreeNode()
        {
            return base.GetTreeNode();
        }

        public override void WriteXml(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("FOLDER");
            xmlWriter.WriteAttributeString("ID", m_Id);
            xmlWriter.WriteAttributeString("COMMENT", m_Comment);

            // Text views store the whole View string, dictionary views store only View.Value, and
            // any other view type adds neither attribute.
            if (View.Type == ViewType.Text)
            {
                xmlWriter.WriteAttributeString("TEXT", View.ToString());
            }
            else if (View.Type == ViewType.Dictionary)
            {
                xmlWriter.WriteAttributeString("DICT", View.Value);
            }

            // Each child writes its own element inside the FOLDER element, so nested folders
            // produce nested XML.
            foreach (INode node in Nodes)
                ((ConfigurationNode)node).WriteXml(xmlWriter);
            xmlWriter.WriteEndElement();
        }

        #endregion
    }

}
