/*
 * Holds one combo box list entry, a text plus a color, and raises PropertyChanged whenever either
 * is replaced. WriteXml writes it as an ITEM element, and the PARAM value comes from the caller
 * rather than from the item.
 */
namespace Configurator.Configuration.FormElements
{
    using System.Xml;
    using System.Windows.Media;
    using System.ComponentModel;

    /// <summary>
    /// Represent an item in the combo box list
    /// </summary>
    public class ComboboxItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts black, so an item written before any color is set gets R, G and B of "0".
        /// </summary>
        private Text _text = new Text();
        private Color _color = Colors.Black;

        public Text Text
        {
            get { return _text; }
            set
            {
                _text = value;
                OnPropertyChanged("Text");
            }
        }

        public Color Color
        {
            get { return _color; }
            set
            {
                _color = value;
                OnPropertyChanged("Color");
            }
        }

        /// <summary>
        /// The text goes out as TEXT for a literal value or as DICT for a dictionary key, and any
        /// other source writes neither attribute. The color is written as three decimal byte
        /// channels, and alpha is left out.
        /// </summary>
        public void WriteXml(XmlWriter xmlWriter, int param)
        {
            xmlWriter.WriteStartElement("ITEM");

            if (Text.Source == TextSourceType.Value)
            {
                xmlWriter.WriteAttributeString("TEXT", Text.Value);
            }
            else if (Text.Source == TextSourceType.Dictionary)
            {
                xmlWriter.WriteAttributeString("DICT", Text.Value);
            }

            xmlWriter.WriteAttributeString("PARAM", param.ToString());
            xmlWriter.WriteAttributeString("R", Color.R.ToString());
            xmlWriter.WriteAttributeString("G", Color.G.ToString());
            xmlWriter.WriteAttributeString("B", Color.B.ToString());

            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// List controls display the item through this, so it shows whatever the Text object
        /// renders.
        /// </summary>
        public override string ToString()
        {
            return Text.ToString();
        }

        #region INotifyPropertyChanged Members

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Raises nothing when no handler is attached.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
