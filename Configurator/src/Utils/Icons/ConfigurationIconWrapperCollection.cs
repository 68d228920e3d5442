/*
 * Holds a list of ConfigurationIconWrapper objects built from strip images that hold icons side by
 * side at each size. Import fills in any missing size by scaling a neighbouring strip, finds the
 * icon count from the 16-pixel strip or from the given icons, slices each strip through
 * ImageAllocator and pairs the slices by index into wrappers whose owning list is this collection.
 * The GetImagesNNSolid methods join the wrappers' current images back into one image per size
 * through ImageBlock. The IList members forward to an inner List, and the non-generic ones cast to
 * the wrapper type first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Configurator.Configuration;
using Configurator.Utils.ImageProcessing;

namespace Configurator.Utils.Icons
{
    public class ConfigurationIconWrapperCollection : IList<ConfigurationIconWrapper>, IList
    {
        /// <summary>
        /// Starts empty; wrappers arrive through Add, Insert or a later Import.
        /// </summary>
        public ConfigurationIconWrapperCollection()
        {
        }

        public ConfigurationIconWrapperCollection(Image image16, Image image32, Image image48, Image image72, Image image96, Image image144, 
                                                  IList<ConfigurationIcon> icons = null)
        {
            Import(image16, image32, image48, image72, image96, image144, icons);
        }

        /// <summary>
        /// Divides before multiplying, so a remainder is dropped: a 170x32 strip of 32-pixel icons
        /// scaled to 16 gives 170/32*16 = 80 by 32/32*16 = 16, an 80x16 image.
        /// </summary>
        private Image GetScaledImage(int resultingCoefficient, Image baseImage, int baseCoefficient)
        {
            return new Bitmap(baseImage, new Size(baseImage.Width / baseCoefficient * resultingCoefficient,
                                                  baseImage.Height / baseCoefficient * resultingCoefficient));
        }

        /// <summary>
        /// Appends to the current wrappers without clearing them, so calling it twice doubles the
        /// list.
        /// </summary>
        public void Import(Image image16, Image image32, Image image48, Image image72, Image image96, Image image144, 
                           IList<ConfigurationIcon> icons = null)
        {
            // Throws only when all six are null; any single strip is enough to derive the rest.
            if (image16 == null && image32 == null && image48 == null && image72 == null && image96 == null && image144 == null)
            {
                throw new ArgumentNullException("image16", "At least one image must be specified");
            }
            if (image16 == null)
            {
                // This falls back to the 144 strip when the 32 strip is missing, and then to the
                // 48, 72 and 96 strips in that order.
                image16 = image32 != null ? GetScaledImage(16, image32, 32)
                        : image144 != null ? GetScaledImage(16, image144, 144)
                        : image48 != null ? GetScaledImage(16, image48, 48)
                        : image72 != null ? GetScaledImage(16, image72, 72)
                        : GetScaledImage(16, image96, 96);
            }
            // image16 is non-null from here on, so each missing size is scaled from the one just
            // below it; with only a 32 strip, 48 comes from 32, 72 from 48, 96 from 72 and 144
            // from 96.
            if (image32 == null)
            {
                image32 = image16 != null ? GetScaledImage(32, image16, 16) : GetScaledImage(32, image48, 48);
            }
            if (image48 == null)
            {
                image48 = image32 != null ? GetScaledImage(48, image32, 32) : GetScaledImage(48, image72, 72);
            }
            if (image72 == null)
            {
                image72 = image48 != null ? GetScaledImage(72, image48, 48) : GetScaledImage(72, image96, 96);
            }
            if (image96 == null)
            {
                image96 = image72 != null ? GetScaledImage(96, image72, 72) : GetScaledImage(96, image144, 144);
            }
            if (image144 == null)
            {
                image144 = image16 != null ? GetScaledImage(144, image96, 96) : GetScaledImage(144, image16, 16);
            }
            // With icons given, their count decides how many slices are cut from each strip, so
            // icons[i] pairs with slice i; otherwise the count is whatever ImageAllocator finds in
            // the 16 strip.
            int iconsCount = icons == null ? ImageAllocator.MaximumImagesCount(new Size(16, 16), image16) : icons.Count;
            if (icons == null)
            {
                // Builds a new ConfigurationIcon with a null id from each 16-pixel slice; these
                // slices are a separate allocation from images16 below.
                icons = ImageAllocator.Allocate(new Size(16, 16), image16, iconsCount).Select(
                    image => new ConfigurationIcon(image, null)).ToList();
            }
            var images16 = ImageAllocator.Allocate(new Size(16, 16), image16, iconsCount);
            var images32 = ImageAllocator.Allocate(new Size(32, 32), image32, iconsCount);
            var images48 = ImageAllocator.Allocate(new Size(48, 48), image48, iconsCount);
            var images72 = ImageAllocator.Allocate(new Size(72, 72), image72, iconsCount);
            var images96 = ImageAllocator.Allocate(new Size(96, 96), image96, iconsCount);
            var images144 = ImageAllocator.Allocate(new Size(144, 144), image144, iconsCount);
            // Each wrapper gets this collection as its owning list so its Index resolves here, and
            // takes Id and transparent color from icons[i].
            for (int i = 0; i < iconsCount; i++)
            {
                _icons.Add(new ConfigurationIconWrapper(images16[i], images32[i], images48[i], images72[i], images96[i], images144[i],
                                                        this, icons[i]));
            }
        }

        /// <summary>
        /// Returns null for an empty collection; otherwise joins each wrapper's current 16 image in
        /// list order, so edits made through the wrappers show up.
        /// </summary>
        public Image GetImages16Solid()
        {
            if (_icons.Count == 0)
            {
                return null;
            }
            return ImageBlock.ImageFromCollection(_icons.Select(icon => icon.Image16).ToList());
        }

        public Image GetImages32Solid()
        {
            if (_icons.Count == 0)
            {
                return null;
            }
            return ImageBlock.ImageFromCollection(_icons.Select(icon => icon.Image32).ToList());
        }

        public Image GetImages48Solid()
        {
            if (_icons.Count == 0)
            {
                return null;
            }
            return ImageBlock.ImageFromCollection(_icons.Select(icon => icon.Image48).ToList());
        }

        public Image GetImages72Solid()
        {
            if (_icons.Count == 0)
            {
                return null;
            }
            return ImageBlock.ImageFromCollection(_icons.Select(icon => icon.Image72).ToList());
        }

        public Image GetImages96Solid()
        {
            if (_icons.Count == 0)
            {
                return null;
            }
            return ImageBlock.ImageFromCollection(_icons.Select(icon => icon.Image96).ToList());
        }

        public Image GetImages144Solid()
        {
            if (_icons.Count == 0)
            {
                return null;
            }
            return ImageBlock.ImageFromCollection(_icons.Select(icon => icon.Image144).ToList());
        }
        
        #region IList

        public int IndexOf(ConfigurationIconWrapper item)
        {
            return _icons.IndexOf(item);
        }

        public void Insert(int index, ConfigurationIconWrapper item)
        {
            _icons.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            _icons.RemoveAt(index);
        }

        public ConfigurationIconWrapper this[int index]
        {
            get
            {
                return _icons[index];
            }
            set
            {
                _icons[index] = value;
            }
        }

        public void Add(ConfigurationIconWrapper item)
        {
            _icons.Add(item);
        }

        /// <summary>
        /// Passes the 16, 32 and 48 stored images to ImageAllocator.Remove before emptying the
        /// list.
        /// </summary>
        public void Clear()
        {
            ImageAllocator.Remove(_icons.Select(i => i.StoredImage16));
            ImageAllocator.Remove(_icons.Select(i => i.StoredImage32));
            ImageAllocator.Remove(_icons.Select(i => i.StoredImage48));
            _icons.Clear();
        }

        public bool Contains(ConfigurationIconWrapper item)
        {
            return _icons.Contains(item);
        }

        public void CopyTo(ConfigurationIconWrapper[] array, int arrayIndex)
        {
            _icons.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _icons.Count; }
        }

        public bool IsReadOnly
        {
            get { return _icons.IsReadOnly; }
        }

        public bool Remove(ConfigurationIconWrapper item)
        {
            return _icons.Remove(item);
        }

        public IEnumerator<ConfigurationIconWrapper> GetEnumerator()
        {
            return _icons.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable) _icons).GetEnumerator();
        }

        /// <summary>
        /// Returns the index of the appended item, which is the last position.
        /// </summary>
        public int Add(object value)
        {
            Add((ConfigurationIconWrapper)value);
            return Count - 1;
        }

        /// <summary>
        /// The non-generic members cast directly, so a value of another type throws
        /// InvalidCastException.
        /// </summary>
        public bool Contains(object value)
        {
            return Contains((ConfigurationIconWrapper)value);
        }

        public int IndexOf(object value)
        {
            return IndexOf((ConfigurationIconWrapper)value);
        }

        public void Insert(int index, object value)
        {
            Insert(index, (ConfigurationIconWrapper)value);
        }

        public bool IsFixedSize
        {
            get { return false; }
        }

        public void Remove(object value)
        {
            Remove((ConfigurationIconWrapper)value);
        }

        object IList.this[int index]
        {
            get { return this[index]; }
            set { this[index] = (ConfigurationIconWrapper) value; }
        }

        /// <summary>
        /// Copying to an untyped Array is not supported; the typed CopyTo overload works.
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            throw new NotSupportedException();
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { throw new NotSupportedException(); }
        }

        #endregion

        /// <summary>
        /// The backing list; wrappers are given the collection itself, not this list, as their
        /// owning list.
        /// </summary>
        private IList<ConfigurationIconWrapper> _icons = new List<ConfigurationIconWrapper>();
    }
}
