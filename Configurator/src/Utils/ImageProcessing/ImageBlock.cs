/*
 * Stores many equal-sized images as cells of one 32bpp ARGB bitmap laid out as a grid. A cell is
 * addressed by a zero-based index that runs left to right, then top to bottom. The first
 * constructor creates an empty grid sized for a requested capacity, and ImageFromCollection uses
 * it to pack a list of images into one sheet. The second constructor takes over an existing sheet
 * that is already divided into cells. The indexer reads and writes single cells by turning the
 * index into a pixel position derived from the sheet's width.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;

namespace Configurator.Utils.ImageProcessing
{
   internal class ImageBlock
   {
      /// <summary>
      /// Holds the whole grid. Cells are never separate bitmaps, so every read or write goes
      /// through a rectangle computed by GetImagePosition.
      /// </summary>
      private readonly Bitmap _storage;
      public readonly Size ImagesSize;
      /// <summary>
      /// Number of usable cells. The indexer rejects any index at or above it, even if that index
      /// maps to a cell inside the bitmap.
      /// </summary>
      public readonly int Capacity;
      public ImageBlock(Size imagesSize, int capacity, bool exactCapacity = false)
      {
         if (imagesSize.Width <= 0 || imagesSize.Height <= 0)
         {
            throw new ArgumentException("Incorrect image size.", "imageSise");
         }
         if (capacity <= 0)
         {
            throw new ArgumentException("Capacity must be greater than zero.", "count");
         }
         ImagesSize = imagesSize;

            

         //- Пытаемся разместить заданное кол-во картинок как можно "квадратнее"
         int rowsCount = (int)Math.Ceiling(Math.Sqrt(capacity));
         // Worked example: capacity 10 gives rowsCount = ceil(sqrt(10)) = 4 and columnsCount =
         // ceil(10 / 4) = 3. The sheet is then 4 cells wide and 3 cells high, and Capacity is 12,
         // or exactly 10 when exactCapacity is set.
         int columnsCount = (int)Math.Ceiling((double)capacity / rowsCount);
         // rowsCount multiplies the width, so it sets how many cells fit across. GetImagePosition
         // later reads that count back from the bitmap width.
         _storage = new Bitmap(imagesSize.Width * rowsCount, imagesSize.Height * columnsCount, PixelFormat.Format32bppArgb);
         _storage.SetResolution(96, 96);
         if (exactCapacity)
            Capacity = capacity;
         else
            Capacity = rowsCount * columnsCount;
      }
      /// <summary>
      /// The source must divide evenly into cells. Capacity counts every cell on the sheet, capped
      /// at maximumCapacity; for example, a 64x32 source with 16x16 images gives 8 cells.
      /// </summary>
      public ImageBlock(Size imagesSize, Image source, int maximumCapacity = int.MaxValue)
      {
         if (imagesSize.Width <= 0 || imagesSize.Height <= 0)
         {
            throw new ArgumentException("ImagesSize width and height muas be greater than zero.", "imagesSize");
         }
         if (maximumCapacity <= 0)
         {
            throw new ArgumentException("Capacity must be greater than zero.", "count");
         }
         if (source == null)
         {
            throw new ArgumentNullException("source", "Source image could not be null.");
         }
         if (source.Size.Width < imagesSize.Width || source.Size.Height < imagesSize.Height || source.Size.Width % imagesSize.Width != 0 || source.Size.Height % imagesSize.Height != 0)
         {
            throw new FormatException("Source image could not be splitted to images of given size.");
         }

         ImagesSize = imagesSize;
         // This is evaluated left to right as ((W / w) * H) / h. Because exact division was
         // checked above, the result equals the number of columns times the number of rows.
         Capacity = source.Size.Width / imagesSize.Width * source.Size.Height / imagesSize.Height;
         if (Capacity > maximumCapacity)
            Capacity = maximumCapacity;
         _storage = new Bitmap(source.Width, source.Height, PixelFormat.Format32bppArgb);
         _storage.SetResolution(96, 96);
         // The source is redrawn into a new 32bpp ARGB bitmap, so the storage format is fixed
         // whatever the source's format is. The caller keeps ownership of source.
         using (Graphics g = Graphics.FromImage(_storage))
         {
            g.DrawImage(source, 0, 0);
         }
      }
      public static Image ImageFromCollection(List<Image> images)
      {
         if (images == null)
         {
            throw new ArgumentNullException("images");
         }
         if (images.Count == 0)
         {
            throw new ArgumentOutOfRangeException("images", "Images count must be greater than zero");
         }
         // Each image is compared with the next one, so a single differing size anywhere in the
         // list fails the check.
         if (images.Take(images.Count - 1).Where(delegate(Image image, int index) { return image.Size != images[index + 1].Size; }).Any())
         {
            throw new ArgumentException("All images must be same size", "images");
         }
         // Capacity here is rounded up to a full grid, so the returned sheet can contain unused
         // cells after images.Count. Those cells keep the new bitmap's initial pixels.
         ImageBlock block = new ImageBlock(images[0].Size, images.Count);
         for (int i = 0; i < images.Count; i++)
         {
            block[i] = images[i];
         }
         return block._storage;
      }

      /// <summary>
      /// Example with 16x16 cells on a sheet 64 pixels wide: columns = 4, so index 5 gives x = 1
      /// and y = 1, which is pixel (16, 16).
      /// </summary>
      private Point GetImagePosition(int imageIndex)
      {
         int columns = _storage.Size.Width / ImagesSize.Width;
         int x = imageIndex % columns;
         int y = imageIndex / columns;
         return new Point(x * ImagesSize.Width, y * ImagesSize.Height);
      }

      public Image this[int index]
      {
         set
         {
            if (index < 0 || index >= Capacity)
            {
               throw new ArgumentOutOfRangeException("index", "Index mast be not less than zero and less than size of the collection");
            }
            if (value == null)
            {
               throw new ArgumentNullException("value", "Stored image could not be null");
            }
            if (value.Size != ImagesSize)
            {
               throw new ArgumentException(string.Format("This instance could only store images with size {0}x{1}", ImagesSize.Width, ImagesSize.Height), "value");
            }
            // Bitmaps already in 32bpp ARGB go to Bitmap32Functions.SetBitmapPart. Any other image
            // is drawn with Graphics, clipped to the target cell so nothing spills into
            // neighbouring cells.
            Bitmap b = value as Bitmap;
            if (b != null && b.PixelFormat == PixelFormat.Format32bppArgb)
               Bitmap32Functions.SetBitmapPart(b, _storage, new Rectangle(GetImagePosition(index), ImagesSize));
            else
            {
               using (Graphics g = Graphics.FromImage(_storage))
               {
                  Rectangle r = new Rectangle(GetImagePosition(index), ImagesSize);
                  g.Clip = new Region(r);
                  g.DrawImage(value, r);
               }
            }

         }
         get
         {
            if (index < 0 || index >= Capacity)
            {
               throw new ArgumentOutOfRangeException("index", "Index mast be not less than zero and less than size of the collection");
            }
            return Bitmap32Functions.GetBitmapPart(_storage, new Rectangle(GetImagePosition(index), ImagesSize));
         }
      }
   }
}
