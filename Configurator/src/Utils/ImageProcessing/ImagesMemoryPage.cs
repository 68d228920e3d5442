/*
 * Manages one ImageBlock as a pool of slots and hands out ImagePointer handles that stay valid
 * while their image moves between pages. Free slot indexes are kept in ascending order in _gaps,
 * and occupied slots are tracked through _images. NewImage fills the lowest free slot, and Absorb
 * moves every image from another page into this one, rewriting the handles as it goes. Each change
 * to which slots are used runs between BeginEdit and EndEdit. These mark the page IsUnstable and
 * afterwards raise CountChanged only if the number of images changed; ImageAllocator uses that
 * event and flag to drop empty pages and merge sparse ones.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Configurator.Utils.ImageProcessing
{

   internal sealed class ImagesMemoryPage
   {

      /// <summary>
      /// Removes many handles at once. Only ImagePointer instances are considered, and they are
      /// grouped by their current page. Every affected page enters edit mode before any removal and
      /// leaves it only after all removals are done. As a result, CountChanged handlers, which may
      /// merge pages, run only once every removal has finished.
      /// </summary>
      public static void RemoveImages(IEnumerable<IStoredImage> images)
      {
         if (images == null)
         {
            throw new ArgumentNullException("images");
         }

         var pages = (from k in (from p in images.OfType<ImagePointer>()
                                 group p by p.MemoryPage into s
                                 select s.ToList())
                      select new { list = k, page = k[0].MemoryPage }).ToList();
         pages.ForEach(items =>
          {
             items.page.BeginEdit();
          });
         pages.ForEach(items =>
          {
             items.list.ForEach(delegate(ImagePointer p) { items.page.RemoveImageWithoutChangeEditState(p); });
          });
         pages.ForEach(items =>
          {
             items.page.EndEdit();
          });
      }

      private ImageBlock _storage;

      /// <summary>
      /// The block's own finalization is suppressed while this page holds it and re-registered when
      /// the page itself is finalized, so the block's finalization is tied to the page's.
      /// </summary>
      ~ImagesMemoryPage()
      {
         if (_storage != null)
            GC.ReRegisterForFinalize(_storage);
      }

      private readonly List<ImagePointer> _images = new List<ImagePointer>();
      /// <summary>
      /// Starts empty, with every slot of the new block free. Capacity comes from the block, so
      /// after grid rounding it can be larger than the requested capacity.
      /// </summary>
      public ImagesMemoryPage(Size imagesSize, int capacity)
      {
         if (imagesSize.Width <= 0 || imagesSize.Height <= 0)
         {
            throw new ArgumentException("ImagesSize width and height muas be greater than zero.", "imagesSize");
         }
         if (capacity <= 0)
         {
            throw new ArgumentException("Capacity must be greater than zero.", "capacity");
         }

         _storage = new ImageBlock(imagesSize, capacity);
         GC.SuppressFinalize(_storage);
         for (int i = 0; i < Capacity; i++)
         {
            _gaps.Add(i);
         }

         // _isUnstable starts as true, so the page counts as unstable until this call. The
         // CountChanged raised here reaches no handler, because nothing can subscribe before the
         // constructor returns.
         EndEdit();
      }

      /// <summary>
      /// Takes over a sheet of existing images. The first count cells become occupied handles in
      /// index order, and the remaining cells up to Capacity are free. For example, a 64x32 sheet
      /// of 16x16 images with count 5 has slots 0 to 4 taken and slots 5 to 7 free.
      /// </summary>
      public ImagesMemoryPage(Size imagesSize, Image source, int count)
      {
         if (imagesSize.Width <= 0 || imagesSize.Height <= 0)
         {
            throw new ArgumentException("ImagesSize width and height muas be greater than zero.", "imagesSize");
         }
         if (source == null)
         {
            throw new ArgumentNullException("source");
         }
         if (count < 0 || count > ImageAllocator.MaximumImagesCount(imagesSize, source))
         {
            throw new ArgumentOutOfRangeException("count", "Count could not be less than zero or exceed number of images of given size in initialValues image");
         }
         if (source.Size.Width < imagesSize.Width || source.Size.Height < imagesSize.Height || source.Size.Width % imagesSize.Width != 0 || source.Size.Height % imagesSize.Height != 0)
         {
            throw new FormatException("Source image could not be splitted to images of given size.");
         }
        _storage = new ImageBlock(imagesSize, source);
         GC.SuppressFinalize(_storage);

         for (int i = 0; i < count; i++)
         {
            _images.Add(new ImagePointer(this, i));
         }

         for (int i = count; i < Capacity; i++)
         {
            _gaps.Add(i);
         }

         EndEdit();
      }

      public Size ImagesSize
      {
         get
         {
            return _storage.ImagesSize;
         }
      }
      public int Capacity
      {
         get
         {
            return _storage.Capacity;
         }
      }
      public int Count
      {
         get
         {
            return _images.Count;
         }
      }
      public int FreeSpace
      {
         get
         {
            return Capacity - Count;
         }
      }
      public bool IsUnstable
      {
         get
         {
            return _isUnstable;
         }
      }
      public event EventHandler CountChanged;

      private void OnCountChanged()
      {
         if (CountChanged != null)
            CountChanged(this, EventArgs.Empty);
      }

      public IStoredImage NewImage(Image initialValue)
      {
         if (_gaps.Count < 0)
         {
            throw new IndexOutOfRangeException("Too many images on current page");
         }
         // Takes the lowest free slot, because _gaps is kept in ascending order. For example, with
         // gaps [2, 5, 7] the image goes to slot 2 and the gaps become [5, 7].
         int freeIndex = _gaps.First();
         BeginEdit();
         _gaps.Remove(freeIndex);
         _storage[freeIndex] = initialValue;
         ImagePointer pointer = new ImagePointer(this, freeIndex);
         _images.Add(pointer);
         EndEdit();
         return pointer;
      }

      /// <summary>
      /// Returns a new list, so later changes to the page do not alter the caller's list, but the
      /// handles in it are the live ones.
      /// </summary>
      public List<IStoredImage> GetImages()
      {
         return new List<IStoredImage>(_images.Cast<IStoredImage>());
      }
      /// <summary>
      /// Moves every image of absorbing into this page's lowest free slots. Each existing
      /// ImagePointer is updated in place with its new page and index, so callers holding
      /// IStoredImage references keep working. Afterwards absorbing is empty with all slots free,
      /// and its EndEdit raises CountChanged before this page's EndEdit does.
      /// </summary>
      public void Absorb(ImagesMemoryPage absorbing)
      {
         if (absorbing == null)
         {
            throw new ArgumentNullException("absorbing");
         }
         if (absorbing == this)
         {
            throw new InvalidOperationException("ImagesMemoryPage could not absorb itself");
         }
         if (!absorbing.ImagesSize.Equals(ImagesSize))
         {
            throw new ArgumentException("Absorbing page must contain images of same size as current page", "absorbing");
         }
         if (absorbing.Count > _gaps.Count)
         {
            throw new ArgumentException("Absorbing page contains too much images", "absorbing");
         }
         BeginEdit();
         absorbing.BeginEdit();
         foreach (ImagePointer pointer in absorbing._images)
         {
            int freeIndex = _gaps.First();
            // The image is read through the pointer before MemoryPage is reassigned, because
            // GetImage resolves the slot on whichever page the pointer currently refers to.
            _storage[freeIndex] = pointer.GetImage();
            pointer.Index = freeIndex;
            pointer.MemoryPage = this;
            _gaps.Remove(freeIndex);
            _images.Add(pointer);
         }
         absorbing._images.Clear();
         absorbing._gaps.Clear();
         for (int i = 0; i < absorbing.Capacity; i++)
         {
            absorbing._gaps.Add(i);
         }
         absorbing.EndEdit();
         EndEdit();
      }


      #region Working with single ImagePointer

      /// <summary>
      /// Records the count so EndEdit can tell whether CountChanged is due. IsUnstable stays true
      /// until EndEdit.
      /// </summary>
      private void BeginEdit()
      {
         _isUnstable = true;
         _previousCount = Count;
      }
      private void EndEdit()
      {
         _isUnstable = false;
         if (_previousCount != Count)
            OnCountChanged();
      }
      /// <summary>
      /// Returns the slot to _gaps at its sorted position. With gaps [1, 4, 9] and index 6,
      /// FindIndex finds 9 at position 2 and the result is [1, 4, 6, 9]; an index larger than every
      /// gap is appended. The pointer is then detached and marked disposed by setting Index to -1.
      /// </summary>
      private void RemoveImageWithoutChangeEditState(ImagePointer pointer)
      {
         int idx = _gaps.FindIndex(delegate(int l) { return l > pointer.Index; });
         if (idx < 0)
            _gaps.Add(pointer.Index);
         else
            _gaps.Insert(idx, pointer.Index);

         _images.Remove(pointer);
         pointer.MemoryPage = null;
         pointer.Index = -1;
      }
      private void RemoveImage(ImagePointer pointer)
      {
         BeginEdit();
         RemoveImageWithoutChangeEditState(pointer);
         EndEdit();
      }
      private Image GetImage(ImagePointer pointer)
      {
         return _storage[pointer.Index];
      }
      private void SetImage(ImagePointer pointer, Image newValue)
      {
         _storage[pointer.Index] = newValue;
      }

      #endregion
      /// <summary>
      /// Free slot indexes, kept in ascending order, which NewImage and Absorb rely on when they
      /// take First().
      /// </summary>
      private readonly List<int> _gaps = new List<int>();
      /// <summary>
      /// True from construction until the constructor's EndEdit, and again during each edit.
      /// ImageAllocator skips unstable pages when it picks a page to merge.
      /// </summary>
      private bool _isUnstable = true;
      private int _previousCount = -1;
      /// <summary>
      /// Handle given to callers. It holds no pixels, only a page and a slot index; Absorb rewrites
      /// both and removal clears them. An Index below zero means the handle is disposed.
      /// </summary>
      private class ImagePointer : IStoredImage, IDisposable
      {
         private ImagesMemoryPage _memoryPage;

         private int _index;
         public ImagesMemoryPage MemoryPage
         {
            get
            {
               return _memoryPage;
            }
            set
            {
               _memoryPage = value;
            }
         }
         public int Index
         {
            get
            {
               return _index;
            }
            set
            {
               _index = value;
            }
         }
         public ImagePointer(ImagesMemoryPage memoryPage, int index)
         {
            this.MemoryPage = memoryPage;
            this.Index = index;
         }

         /// <summary>
         /// The finalizer runs Dispose, which frees the slot if the handle is still live.
         /// </summary>
         ~ImagePointer()
         {
            Dispose();
         }
         public bool IsDisposed
         {
            get
            {
               return Index < 0;
            }
         }
         public Size ImageSize
         {
            get
            {
               if (IsDisposed)
               {
                  throw new ObjectDisposedException("IUnmanagedImage");
               }
               return MemoryPage.ImagesSize;
            }
         }
         public Image GetImage()
         {
            if (IsDisposed)
            {
               throw new ObjectDisposedException("IUnmanagedImage");
            }
            return MemoryPage.GetImage(this);
         }

         public void SetImage(Image newImage)
         {
            if (IsDisposed)
            {
               throw new ObjectDisposedException("IUnmanagedImage");
            }
            if (newImage == null)
            {
               throw new ArgumentNullException("newImage");
            }
            if (!newImage.Size.Equals(ImageSize))
            {
               throw new ArgumentException(String.Format("This instance could only store image with size {0}x{1}", ImageSize.Width, ImageSize.Height), "newImage");
            }
            MemoryPage.SetImage(this, newImage);
         }

         /// <summary>
         /// Calling this twice is harmless: after the first call Index is -1, so IsDisposed skips
         /// the removal.
         /// </summary>
         public void Dispose()
         {
            if (!IsDisposed)
               MemoryPage.RemoveImage(this);
         }
      }
   }

}
