/*
 * Wraps one configuration icon as a set of square images at fixed sizes (16, 32, 48 and optionally
 * 72, 96, 144 pixels) and keeps edits apart from the base ConfigurationIcon until ApplyChanges
 * copies them over. Images live as IStoredImage entries in a dictionary keyed by Size, and every
 * public image property reads or writes that dictionary through GetImage and SetImage. Setting an
 * image rescales it to its slot size and records whether a resize happened. The Id,
 * TransparentColor and image setters raise HasChanged, so each constructor clears it as its last
 * step. Index asks the owning list for this wrapper's position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Configurator.Configuration;
using Configurator.Utils.ImageProcessing;

namespace Configurator.Utils.Icons
{
    public class ConfigurationIconWrapper
    {
        #region Construction

        /// <summary>
        /// Stores only the 16, 32 and 48 slots, so Image72/96/144 return null and
        /// StoredImage72/96/144 throw KeyNotFoundException until those sizes are set.
        /// </summary>
        public ConfigurationIconWrapper(IStoredImage image16, IStoredImage image32, IStoredImage image48, IList owningList,
                                        ConfigurationIcon baseIcon = null)
        {
            _owningList = owningList;
            images[new Size(16, 16)] = image16;
            images[new Size(32, 32)] = image32;
            images[new Size(48, 48)] = image48;
            // With no base icon, a new one is built from the 16-pixel stored image with a null id,
            // and the transparent color is taken from the top-left pixel of the 32 image; because
            // that goes through the property setter, TransparentColorCalculated ends up false.
            if (baseIcon != null)
            {
                _baseIcon = baseIcon;
                Id = baseIcon.Id;
                TransparentColor = baseIcon.TransparentColor;
            }
            else
            {
                _baseIcon = new ConfigurationIcon(image16, null);
                Id = null;
                TransparentColor = ((Bitmap)Image32).GetPixel(0, 0);
            }
            // The Id and TransparentColor setters above raise HasChanged, so it is reset here so
            // that a new wrapper reports no pending edits.
            HasChanged = false;
        }

        /// <summary>
        /// Same as the three-size constructor but fills all six slots, so every StoredImage and
        /// Image property resolves.
        /// </summary>
        public ConfigurationIconWrapper(IStoredImage image16, IStoredImage image32, IStoredImage image48, IStoredImage image72,
                                        IStoredImage image96, IStoredImage image144, IList owningList, ConfigurationIcon baseIcon = null)
        {
            _owningList = owningList;
            images[new Size(16, 16)] = image16;
            images[new Size(32, 32)] = image32;
            images[new Size(48, 48)] = image48;
            images[new Size(72, 72)] = image72;
            images[new Size(96, 96)] = image96;
            images[new Size(144, 144)] = image144;
            if (baseIcon != null)
            {
                _baseIcon = baseIcon;
                Id = baseIcon.Id;
                TransparentColor = baseIcon.TransparentColor;
            }
            else
            {
                _baseIcon = new ConfigurationIcon(image16, null);
                Id = null;
                TransparentColor = ((Bitmap)Image32).GetPixel(0, 0);
            }
            HasChanged = false;
        }

        /// <summary>
        /// Each ImageNN setter below scales baseImage to its slot and allocates a new stored image;
        /// for a 48x48 base, Image48Transformed is false and the other five flags are true.
        /// </summary>
        public ConfigurationIconWrapper(string id, Color transparentColor, Image baseImage, IList owningList)
        {
            Id = id;
            if (baseImage == null)
            {
                throw new ArgumentNullException("baseImage");
            }
            Image16 = baseImage;
            Image32 = baseImage;
            Image48 = baseImage;
            Image72 = baseImage;
            Image96 = baseImage;
            Image144 = baseImage;
            // Written to the field, not the property, so the calculated flag and legend cache are
            // not reset; Color.Empty means take the top-left pixel of the scaled 32 image.
            _transparentColor = transparentColor != Color.Empty ? transparentColor : ((Bitmap) Image32).GetPixel(0, 0);
            // True only when the color came from that pixel rather than from the caller.
            _transparentColorCalculated = transparentColor == Color.Empty;
            // The base icon gets transparentColor exactly as passed, Color.Empty included, not the
            // picked pixel.
            _baseIcon = new ConfigurationIcon(id, transparentColor, baseImage);
            _owningList = owningList;
            HasChanged = false;
        }

        #endregion
        
        #region Base icon

        /// <summary>
        /// The list holding this wrapper; read only by Index.
        /// </summary>
        private IList _owningList;

        private ConfigurationIcon _baseIcon;
        
        /// <summary>
        /// Raised by the Id, TransparentColor and all image setters, and checked by ApplyChanges.
        /// </summary>
        public bool HasChanged { get; private set; }

        public ConfigurationIcon BaseIcon { get { return _baseIcon; } }

        /// <summary>
        /// Copies only Id, TransparentColor and the 16-pixel image into the base icon, and does
        /// nothing when HasChanged is false; the larger sizes stay in the wrapper.
        /// </summary>
        public void ApplyChanges()
        {
            if (HasChanged)
            {
                _baseIcon.Id = Id;
                _baseIcon.TransparentColor = TransparentColor;
                _baseIcon.Image16 = Image16;
            }
        }

        #endregion

        #region Id

        private string _id;

        /// <summary>
        /// The setter raises HasChanged on every assignment, even when the value is the same.
        /// </summary>
        public string Id
        {
            get { return _id; }
            set
            {
                _id = value;
                HasChanged = true;
            }
        }

        #endregion

        #region Transparent color

        private Color _transparentColor;

        /// <summary>
        /// The setter drops the cached legend so the next read redraws it, and marks the color as
        /// set rather than calculated.
        /// </summary>
        public Color TransparentColor
        {
            get 
            {
                return _transparentColor; 
            }
            set 
            {
                _transparentColor = value;
                _transparentColorCalculated = false;
                _transparentColorLegend = null;
                HasChanged = true;
            }
        }

        private Image _transparentColorLegend;

        /// <summary>
        /// A lazily drawn 16x16 swatch of the transparent color with a black border, cached and
        /// handed out as the same instance until the color changes.
        /// </summary>
        public Image TransparentColorLegend
        {
            get
            {
                if (_transparentColorLegend == null)
                {
                    _transparentColorLegend = new Bitmap(16, 16);
                    using (Graphics graphics = Graphics.FromImage(_transparentColorLegend))
                    {
                        graphics.Clear(TransparentColor);
                        // The rectangle is 15x15 because a one-pixel outline also covers the right
                        // and bottom edge pixels, so its border lands on pixels 0 and 15 inside
                        // the 16x16 bitmap.
                        graphics.DrawRectangle(Pens.Black, new Rectangle(new Point(0, 0),
                            new Size(_transparentColorLegend.Width - 1, _transparentColorLegend.Height - 1)));
                    }
                }
                return _transparentColorLegend;
            }
        }

        /// <summary>
        /// Starts true; every constructor overwrites it, either directly or through the
        /// TransparentColor setter.
        /// </summary>
        private bool _transparentColorCalculated = true;

        public bool TransparentColorCalculated { get { return _transparentColorCalculated; } }

        #endregion

        #region Index

        /// <summary>
        /// Returns -1 when the wrapper is not in its owning list, per the IList.IndexOf contract;
        /// each call searches the list.
        /// </summary>
        public int Index { get { return _owningList.IndexOf(this); } }

        #endregion

        #region Images

        /// <summary>
        /// These throw KeyNotFoundException when the size has never been stored.
        /// </summary>
        public IStoredImage StoredImage16 { get { return images[new Size(16, 16)]; } }
        public IStoredImage StoredImage32 { get { return images[new Size(32, 32)]; } }
        public IStoredImage StoredImage48 { get { return images[new Size(48, 48)]; } }
        public IStoredImage StoredImage72 { get { return images[new Size(72, 72)]; } }
        public IStoredImage StoredImage96 { get { return images[new Size(96, 96)]; } }
        public IStoredImage StoredImage144 { get { return images[new Size(144, 144)]; } }

        /// <summary>
        /// Size compares by value, so a freshly built new Size(16, 16) finds the entry stored under
        /// an equal key.
        /// </summary>
        private Dictionary<Size, IStoredImage> images = new Dictionary<Size, IStoredImage>();

        /// <summary>
        /// Per size, true when the last image set for that size had to be resized; a missing key
        /// reads as false.
        /// </summary>
        private Dictionary<Size, bool> imageTransformations = new Dictionary<Size, bool>();

        #region Get/Set

        /// <summary>
        /// Always draws a new bitmap of the target size, then either allocates a stored image for a
        /// new slot or replaces the pixels of the existing one, so StoredImageNN references stay
        /// the same across edits.
        /// </summary>
        private void SetImage(Size size, Image newImage)
        {
            Image scaledImage = new Bitmap(newImage, size);
            if (!images.ContainsKey(size))
            {
                images[size] = ImageAllocator.Allocate(scaledImage);
            }
            else
            {
                images[size].SetImage(scaledImage);
            }
            // For example, setting a 32x32 image into the 16 slot gives 16x16 != 32x32, so true; a
            // 16x16 image gives false.
            imageTransformations[size] = scaledImage.Size != newImage.Size;
            HasChanged = true;
        }

        private void SetImage(int size, Image newImage)
        {
            SetImage(new Size(size, size), newImage);
        }

        /// <summary>
        /// Returns null for a size that has no stored image rather than throwing.
        /// </summary>
        private Image GetImage(int size)
        {
            Size imageSize = new Size(size, size);
            if (images.ContainsKey(imageSize))
            {
                return images[imageSize].GetImage();
            }
            return null;
        }

        private bool GetImageTransformation(int size)
        {
            if (!imageTransformations.ContainsKey(new Size(size, size)))
            {
                return false;
            }
            return imageTransformations[new Size(size, size)];
        }

        private void SetImageTransformation(int size, bool value)
        {
            imageTransformations[new Size(size, size)] = value;
        }

        #endregion

        #region Image 16

        public Image Image16
        {
            get
            {
                return GetImage(16);
            }
            set
            {
                SetImage(16, value);
            }
        }

        /// <summary>
        /// The protected setter lets subclasses change the flag without touching the image.
        /// </summary>
        public bool Image16Transformed
        {
            get
            {
                return GetImageTransformation(16);
            }
            protected set
            {
                SetImageTransformation(16, value);
            }
        }

        #endregion

        #region Image 32

        public Image Image32
        {
            get
            {
                return GetImage(32);
            }
            set
            {
                SetImage(32, value);
            }
        }

        public bool Image32Transformed
        {
            get
            {
                return GetImageTransformation(32);
            }
            protected set
            {
                SetImageTransformation(32, value);
            }
        }

        #endregion

        #region Image 48

        public Image Image48
        {
            get
            {
                return GetImage(48);
            }
            set
            {
                SetImage(48, value);
            }
        }

        public bool Image48Transformed
        {
            get
            {
                return GetImageTransformation(48);
            }
            protected set
            {
                SetImageTransformation(48, value);
            }
        }

        #endregion

        #region Image 72

        public Image Image72
        {
            get
            {
                return GetImage(72);
            }
            set
            {
                SetImage(72, value);
            }
        }

        public bool Image72Transformed
        {
            get
            {
                return GetImageTransformation(72);
            }
            protected set
            {
                SetImageTransformation(72, value);
            }
        }

        #endregion

        #region Image 96

        public Image Image96
        {
            get
            {
                return GetImage(96);
            }
            set
            {
                SetImage(96, value);
            }
        }

        public bool Image96Transformed
        {
            get
            {
                return GetImageTransformation(96);
            }
            protected set
            {
                SetImageTransformation(96, value);
            }
        }
        #endregion

        #region Image 144

        public Image Image144
        {
            get
            {
                return GetImage(144);
            }
            set
            {
                SetImage(144, value);
            }
        }

        public bool Image144Transformed
        {
            get
            {
                return GetImageTransformation(144);
            }
            protected set
            {
                SetImageTransformation(144, value);
            }
        }
        #endregion

        #region 3xImage

        /// <summary>
        /// Each read returns a new 48x48 bitmap with the 144 image drawn shrunk into it, which the
        /// caller owns; the setter writes the full 144 slot, so a 48x48 value is scaled up to 144
        /// and Image144Transformed becomes true.
        /// </summary>
        public Image Image144Min
        {
            get
            {
                var bm = new Bitmap(48, 48);
                using (var gr = Graphics.FromImage(bm))
                {
                    gr.DrawImage(GetImage(144), 0, 0, 48, 48);
                    gr.Dispose();
                }
                return bm;
            }
            set
            {
                SetImage(144, value);
            }
        }

        /// <summary>
        /// Same as Image144Min but for the 96 slot: a 48x48 copy on read, a full 96-pixel write on
        /// set.
        /// </summary>
        public Image Image96Min
        {
            get
            {
                var bm = new Bitmap(48, 48);
                using (var gr = Graphics.FromImage(bm))
                {
                    gr.DrawImage(GetImage(96), 0, 0, 48, 48);
                    gr.Dispose();
                }
                return bm;
            }
            set
            {
                SetImage(96, value);
            }
        }

        /// <summary>
        /// Same as Image144Min but for the 72 slot: a 48x48 copy on read, a full 72-pixel write on
        /// set.
        /// </summary>
        public Image Image72Min
        {
            get
            {
                var bm = new Bitmap(48, 48);
                using (var gr = Graphics.FromImage(bm))
                {
                    gr.DrawImage(GetImage(72), 0, 0, 48, 48);
                    gr.Dispose();
                }
                return bm;
            }
            set
            {
                SetImage(72, value);
            }
        }

        #endregion

        #endregion
    }
}
