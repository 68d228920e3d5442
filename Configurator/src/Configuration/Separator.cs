/*
 * Represents a separator entry with the fixed Id "---". WriteXml writes an empty SEPARATOR
 * element, and Clone returns a new instance built by the constructor.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace Configurator.Configuration
{
    public class Separator : ConfigurationNode, ICloneable
    {
        #region Constructors

        public Separator()
        {
            Id = "---";
        }

        #endregion

        #region Functions

        public override TreeNode GetTreeNode()
        {
            return base.GetTreeNode();
        }

        #endregion

        #region XML

        public override void WriteXml(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("SEPARATOR");
            xmlWriter.WriteEndElement();
        }

        #endregion

        /// <summary>
        /// Builds a fresh Separator rather than copying fields, so the clone has only what the
        /// constructor sets.
        /// </summary>
        public object Clone()
        {
            return new Separator();
        }
    }

}
