/*
 * Holds one icon of an image list: an identifier, a transparent color and a 16x16 image kept in a
 * stored-image slot from ImageAllocator. Both constructors take the transparent color from the
 * image's top-left pixel when none is given. WriteXml writes the id and color as an ICON element.
 * Two events let other objects block deletion of the icon or react when it is forced.
 */
using Configurator.Utils.ImageProcessing;
using System;
using System.Drawing;
using System.Xml;

namespace Configurator.Configuration
{
    public class ConfigurationIcon
    {
        private string _id;
        private Color _transparentColor;
        /// <summary>
        /// Null until a stored image is passed to the constructor or first assigned through
        /// Image16; until then the getter returns null.
        /// </summary>
        private IStoredImage _storedImage16;

        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public Color TransparentColor
        {
            get { return _transparentColor; }
            set { _transparentColor = value; }
        }

        public Image Image16
        {
            get { return _storedImage16 != null ? _storedImage16.GetImage() : null; }
            set
            {
                Image img = value;
                // Any other size is scaled to a new 16x16 bitmap, so a 32x32 image is shrunk and
                // images set here are always 16x16.
                if (value.Width != 16 || value.Height != 16)
                    img = new Bitmap(img, 16, 16);

                // The first assignment allocates a slot, and later ones overwrite that same slot.
                if (_storedImage16 == null)
                    _storedImage16 = ImageAllocator.Allocate(img);
                else
                    _storedImage16.SetImage(img);
            }
        }

        public ConfigurationIcon(IStoredImage image16, ConfigurationImageList.IconInfo iconInfo = null)
        {
            this.Id = iconInfo == null ? "" : iconInfo.Id;
            Color tColor = (iconInfo == null ? Color.Empty : iconInfo.TransparentColor);

            _storedImage16 = image16;
            // IconInfo forces alpha to 255, so its color never equals Color.Empty, and the
            // top-left pixel is used only when iconInfo is null. The cast requires the stored
            // image to be a Bitmap.
            _transparentColor = tColor != Color.Empty ? tColor : ((Bitmap)Image16).GetPixel(0, 0);
        }

        public ConfigurationIcon(string id, Color transparentColor, Image image16)
        {
            this.Id = id;
            Image16 = image16;

            _transparentColor = transparentColor != Color.Empty ? transparentColor : ((Bitmap)Image16).GetPixel(0, 0);
        }

        internal void WriteXml(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("ICON");
            xmlWriter.WriteAttributeString("ID", this.Id);
            // Alpha is dropped, so R=255, G=0, B=128 is written as FF0080, which IconInfo parses
            // back with alpha 255.
            xmlWriter.WriteAttributeString("TRANSPARENTCOLOR", this.TransparentColor.R.ToString("X2") + this.TransparentColor.G.ToString("X2") + this.TransparentColor.B.ToString("X2"));
            xmlWriter.WriteEndElement();
        }

        public event SuppressDeletingEventHandler SuppressDeleting;
        public event EventHandler ForceDeleting;

        protected virtual void OnForceDeleting()
        {
            if (ForceDeleting != null)
                ForceDeleting(this, EventArgs.Empty);
        }

        public bool IsDeletingSuppressed()
        {
            if (SuppressDeleting != null)
            {
                foreach (Delegate d in SuppressDeleting.GetInvocationList())
                {
                    // Each handler is called with the icon and EventArgs.Empty, and its result is
                    // read as a bool. The first handler that returns true ends the loop.
                    if ((bool)d.DynamicInvoke(this, EventArgs.Empty))
                        return true;
                }
            }

            return false;
        }

        public void ForceDeleteRelations()
        {
            this.OnForceDeleting();
        }
    }
}
