/*
 * A named form size that XmlSerializer writes as Name, Width and Height attributes rather than
 * child elements.
 */
using System.Xml.Serialization;

namespace Configurator.Utils
{
    public struct StructureFormSize
    {
        [XmlAttribute(AttributeName = "Name")]
        public string Name;

        [XmlAttribute(AttributeName = "Width")]
        public int Width;

        [XmlAttribute(AttributeName = "Height")]
        public int Height;
    }
}
