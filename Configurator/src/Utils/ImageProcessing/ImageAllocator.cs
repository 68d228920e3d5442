using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Configurator.Utils.ImageProcessing
{
   /// <summary>
   /// Выделитель памяти под картинки фиксированного размера
   /// </summary>
   internal class ImageAllocator
   {

      /// <summary>
      /// Stores one image in the shared allocator for its exact size. An allocator is created the
      /// first time a size is seen.
      /// </summary>
      public static IStoredImage Allocate(Image value)
      {
         // The allocators live in a static dictionary with no locking, so calls from more than one
         // thread can race here.
         if (!_allocators.ContainsKey(value.Size))
            _allocators.Add(value.Size, new ImageAllocator(value.Size));

         return _allocators[value.Size].AllocateImage(value);
      }

      /// <summary>
      /// Splits a sheet into tiles of imagesSize and keeps the first count tiles in one new page.
      /// The sheet's width and height must both be whole multiples of the tile size.
      /// </summary>
      public static List<IStoredImage> Allocate(Size imagesSize, Image values, int count)
      {
         if (values.Width < imagesSize.Width || values.Height < imagesSize.Height || values.Width % imagesSize.Width != 0 || values.Height % imagesSize.Height != 0)
            throw new FormatException("Source image could not be splitted to images of given size.");
         if (count < 0 || count > MaximumImagesCount(imagesSize, values))
            throw new ArgumentOutOfRangeException("count", "Count could not be less than zero or exceed number of images of given size in source image");

         if (!_allocators.ContainsKey(imagesSize))
            _allocators.Add(imagesSize, new ImageAllocator(imagesSize));

         return _allocators[imagesSize].AllocateImages(values, count);
      }

      /// <summary>
      /// Gives the number of whole tiles in the source. For example, a 64x32 source with 16x16
      /// tiles gives 4 * 2 = 8.
      /// </summary>
      public static int MaximumImagesCount(Size imagesSize, Image source)
      {
         return source.Width / imagesSize.Width * (source.Height / imagesSize.Height);
      }

      private ImageAllocator(Size imagesSize)
      {
         ImagesSize = imagesSize;

         //- Устанавливаем кол-во картинок на странице, учитывая, что страница должна иметь кол-во пикселов <= DefaultMemoryPagePixelsCount
         DefaultMemoryPageCapacity = (int)(DefaultMemoryPagePixelsCount / ImagesSize.Width / ImagesSize.Height);
         if (DefaultMemoryPageCapacity < 1)
            DefaultMemoryPageCapacity = 1;
      }

      /// <summary>
      /// Добавляет страницу памяти в список страниц
      /// </summary>
      /// <param name="page"></param>
      private void AddMemoryPage(ImagesMemoryPage page)
      {
         _memoryPages.Add(page);
         // The list stays sorted by ascending FreeSpace, so the fullest page that still has room
         // is found first.
         _memoryPages.Sort(CompareByFreeSpace);
         page.CountChanged += page_CountChanged;
      }

      /// <summary>
      /// Удаляет страницу памяти из списка страниц
      /// </summary>
      /// <param name="page"></param>
      private void RemoveMemoryPage(ImagesMemoryPage page)
      {
         page.CountChanged -= page_CountChanged;
         _memoryPages.Remove(page);
      }

      /// <summary>
      /// Subtraction cannot overflow here, because FreeSpace is never negative and never exceeds
      /// the capacity.
      /// </summary>
      private int CompareByFreeSpace(ImagesMemoryPage item1, ImagesMemoryPage item2)
      {
         return item1.FreeSpace - item2.FreeSpace;
      }

      /// <summary>
      /// A page is worth absorbing when fewer than half of its slots are used.
      /// </summary>
      private bool IsAbsorbCandidate(ImagesMemoryPage page)
      {
         return page.FreeSpace > page.Count;
      }

      /// <summary>
      /// Вызывается, когда на странице изменилось кол-во элементов
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void page_CountChanged(object sender, EventArgs e)
      {
         ImagesMemoryPage page = (ImagesMemoryPage)sender;

         //- Если страница пуста, удаляем её из списка страниц.
         if (page.Count == 0)
         {
            // An empty page is unsubscribed and dropped from the list, so its bitmap is no longer
            // referenced by the allocator.
            RemoveMemoryPage(page);
            return;
         }

         //- Поглощение страниц страницами меньшего размера
         _memoryPages.Sort(CompareByFreeSpace);
         // Pages in the middle of an edit are skipped, because their counts are temporarily
         // inconsistent. The candidate is the emptiest other page that is under half full.
         ImagesMemoryPage candidate = _memoryPages.LastOrDefault(delegate(ImagesMemoryPage p) { return p != page && !p.IsUnstable && IsAbsorbCandidate(p); });
         if (candidate != null)
         {
            bool absorbByCurrent = page.FreeSpace > candidate.Count;
            bool absorbByAbsorbing = candidate.FreeSpace > page.Count;
            bool absorbingIsMuchBigger = candidate.Count > page.Count;

            // The smaller set of images is moved into the page with room for it. When both
            // directions fit, the larger set stays in place so fewer pixels are copied.
            if (absorbByCurrent && (!absorbByAbsorbing || !absorbingIsMuchBigger))
            {
               page.Absorb(candidate);
               return;
            }
            if (absorbByAbsorbing && (!absorbByCurrent || absorbingIsMuchBigger))
               candidate.Absorb(page);
         }
         return;

      }

      private IStoredImage AllocateImage(Image value)
      {
         //- Ищем страницу подходящую под кол-во картинок и создаем новые картинки на этой странице (если таковой нет - создаем новую)
         ImagesMemoryPage slowFillingPage = _memoryPages.FirstOrDefault(delegate(ImagesMemoryPage p) { return p.FreeSpace > 0; });
         if (slowFillingPage == null)
         {
            slowFillingPage = new ImagesMemoryPage(ImagesSize, DefaultMemoryPageCapacity);
            AddMemoryPage(slowFillingPage);
         }
         return slowFillingPage.NewImage(value);
      }

      private List<IStoredImage> AllocateImages(Image values, int count)
      {
         if (values.Width < values.Width || values.Height < ImagesSize.Height || values.Width % ImagesSize.Width != 0 || values.Height % ImagesSize.Height != 0)
            throw new FormatException("Source image could not be splitted to images of given size.");
         if (count < 0 || count > MaximumImagesCount(ImagesSize, values))
            throw new ArgumentOutOfRangeException("count", "Count could not be less than zero or exceed number of images of given size in source image");

         // The sheet becomes a page of its own instead of being merged into existing pages.
         ImagesMemoryPage page = new ImagesMemoryPage(ImagesSize, values, count);
         AddMemoryPage(page);
         return page.GetImages();
      }

      /// <summary>
      /// Удаляет из памяти выделенные под данные картинки страницы памяти
      /// </summary>
      /// <param name="images"></param>
      public static void Remove(IEnumerable<IStoredImage> images)
      {
         // Removes images grouped by page, so that each page raises CountChanged at most once.
         ImagesMemoryPage.RemoveImages(images);
      }

      /// <summary>
      /// Список всех страниц
      /// </summary>
      private List<ImagesMemoryPage> _memoryPages = new List<ImagesMemoryPage>();

      /// <summary>
      /// Все выделители памяти
      /// </summary>
      private static Dictionary<Size, ImageAllocator> _allocators = new Dictionary<Size, ImageAllocator>();

      /// <summary>
      /// Размер одной страниц
      /// </summary>
      private const long DefaultMemoryPagePixelsCount = 2L << 19;

      /// <summary>
      /// Размер картинок
      /// </summary>
      private readonly Size ImagesSize;

      private readonly int DefaultMemoryPageCapacity;

   }

}
