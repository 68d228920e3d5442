/*
 * Copies rectangular pixel regions between 24-bit-per-pixel bitmaps by working on raw locked
 * memory instead of through Graphics. CopyBitmapPart holds the only copy loop. GetBitmapPart and
 * SetBitmapPart check their own arguments, build the rectangle for the other side and pass
 * everything on to it, so CopyBitmapPart checks the arguments a second time. Each method rejects
 * other pixel formats, rectangles that reach outside their bitmap, and empty rectangles.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;


namespace Configurator.Utils.ImageProcessing
{
   internal static class Bitmap24Functions
   {
        
      /// <summary>
      /// Copies a block byte for byte from sourceRectangle to destinationRectangle. Both bitmaps
      /// must already be Format24bppRgb, because LockBits below requests that format and no
      /// conversion is done. Both rectangles must lie fully inside their bitmaps and have the same
      /// non-zero size.
      /// </summary>
      unsafe public static void CopyBitmapPart(Bitmap sourceBitmap, Rectangle sourceRectangle, Bitmap destinationBitmap, Rectangle destinationRectangle)
      {
         if (sourceBitmap == null)
         {
            throw new ArgumentNullException("sourceBitmap");
         }
         if (destinationBitmap == null)
         {
            throw new ArgumentNullException("destinationBitmap");
         }       
         
         if (sourceBitmap.PixelFormat != PixelFormat.Format24bppRgb)
         {
            throw new ArgumentException("Bitmap pixel formats other than Format24bppRgb are not supported.", "sourceBitmap");
         }
         if (destinationBitmap.PixelFormat != PixelFormat.Format24bppRgb)
         {
            throw new ArgumentException("Bitmap pixel formats other than Format24bppRgb are not supported.", "destinationBitmap");
         }    
               
         // Right and Bottom are exclusive edges. A rectangle at X = 90 with Width = 10 has Right =
         // 100, so it is accepted for a bitmap 100 pixels wide. A negative Left or Top, or any
         // overhang, throws.
         if ((sourceRectangle.Left < 0) || (sourceRectangle.Top < 0)
         || (sourceRectangle.Right > sourceBitmap.Size.Width) || (sourceRectangle.Bottom > sourceBitmap.Size.Height)) 
         {
            throw new ArgumentException("Source rectangle must be located inside of source bitmap.", "sourceRectangle");
         }
         if ((destinationRectangle.Left < 0) || (destinationRectangle.Top < 0)
         || (destinationRectangle.Right > destinationBitmap.Size.Width) || (destinationRectangle.Bottom > destinationBitmap.Size.Height)) 
         {
            throw new ArgumentException("Destination rectangle must be located inside of destination bitmap.", "destinationRectangle");
         }  
       
         if (sourceRectangle.Width <= 0 || sourceRectangle.Height <= 0)
         {
            throw new ArgumentException("Width and height of source rectangle must be greater than zero.");
         }      
         if (destinationRectangle.Width <= 0 || destinationRectangle.Height <= 0)
         {
            throw new ArgumentException("Width and height of destination rectangle must be greater than zero.");
         }
         // The sizes must match exactly because the loop below walks the source rectangle's
         // dimensions over both locked regions; nothing is scaled or clipped.
         if (sourceRectangle.Size != destinationRectangle.Size)
         {
            throw new ArgumentException("Size of destination rectangle must equals to size of source rectangle.", "destinationRectangle");
         }
                    
         // Both start as null so the finally block can tell which LockBits calls succeeded and
         // unlock only those, for example when locking the source throws after the destination is
         // already locked.
         BitmapData destinationBitmapData = null;
         BitmapData sourceBitmapData = null;   
         try
         {
            destinationBitmapData = destinationBitmap.LockBits(destinationRectangle, ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            sourceBitmapData = sourceBitmap.LockBits(sourceRectangle, ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            for (int i = 0; i < sourceRectangle.Height; i++)
            {                
               // Each row begins Stride bytes after the previous one. Stride can exceed the
               // visible pixel bytes because rows are padded, so rows are addressed through Stride
               // and not through Width * 3.
               byte* line1 = (byte*)(void*)destinationBitmapData.Scan0 + i * destinationBitmapData.Stride;
               byte* line2 = (byte*)(void*)sourceBitmapData.Scan0 + i * sourceBitmapData.Stride;               
               // A 24bpp pixel takes three bytes, so a rectangle 10 pixels wide copies 30 bytes
               // per row. Padding bytes past that are left untouched.
               for (int j = 0; j < sourceRectangle.Width * 3; j++)
               {
                  line1[j] = line2[j];
               }
            }
         }
         finally
         {
            if (destinationBitmapData != null)
            {
               destinationBitmap.UnlockBits(destinationBitmapData);
            }
            if (sourceBitmapData != null)
            {
               sourceBitmap.UnlockBits(sourceBitmapData);
            }
         }
      }
        
      /// <summary>
      /// Returns a new Format24bppRgb bitmap the size of sourceRectangle that holds a copy of that
      /// region. The caller owns the returned bitmap and is responsible for disposing it.
      /// </summary>
      public static Bitmap GetBitmapPart(Bitmap sourceBitmap, Rectangle sourceRectangle)
      {
         if (sourceBitmap == null)
         {
            throw new ArgumentNullException("sourceBitmap");
         }
         if (sourceBitmap.PixelFormat != PixelFormat.Format24bppRgb)
         {
            throw new ArgumentException("Bitmap pixel formats other than Format24bppRgb are not supported.", "sourceBitmap");
         }
         if ((sourceRectangle.Left < 0) || (sourceRectangle.Top < 0)
             || (sourceRectangle.Right > sourceBitmap.Size.Width) || (sourceRectangle.Bottom > sourceBitmap.Size.Height))
         {
            throw new ArgumentException("Source rectangle must be located inside of source bitmap.", "sourceRectangle");
         }
         if (sourceRectangle.Width <= 0 || sourceRectangle.Height <= 0)
         {
            throw new ArgumentException("Width and height of source rectangle must be greater than zero.");
         }
         Bitmap destinationBitmap = new Bitmap(sourceRectangle.Width, sourceRectangle.Height, PixelFormat.Format24bppRgb);
         // This rectangle starts at the new bitmap's origin and covers all of it, so it always
         // passes CopyBitmapPart's bounds and size checks.
         CopyBitmapPart(sourceBitmap, sourceRectangle, destinationBitmap, new Rectangle(0, 0, sourceRectangle.Width, sourceRectangle.Height));
         return destinationBitmap;
      }
        
      /// <summary>
      /// Writes the whole of sourceBitmap into destinationRectangle. No source rectangle is taken,
      /// so the source bitmap's size must equal the rectangle's size exactly; for example, a 16x16
      /// source fits only a 16x16 rectangle.
      /// </summary>
      public static void SetBitmapPart(Bitmap sourceBitmap, Bitmap destinationBitmap, Rectangle destinationRectangle)
      {
         if (sourceBitmap == null)
         {
            throw new ArgumentNullException("sourceBitmap");
         }
         if (destinationBitmap == null)
         {
            throw new ArgumentNullException("destinationBitmap");
         }
         if (sourceBitmap.PixelFormat != PixelFormat.Format24bppRgb)
         {
            throw new ArgumentException("Bitmap pixel formats other than Format24bppRgb are not supported.", "sourceBitmap");
         }
         if (destinationBitmap.PixelFormat != PixelFormat.Format24bppRgb)
         {
            throw new ArgumentException("Bitmap pixel formats other than Format24bppRgb are not supported.", "destinationBitmap");
         }

         if ((destinationRectangle.Left < 0) || (destinationRectangle.Top < 0)
         || (destinationRectangle.Right > destinationBitmap.Size.Width) || (destinationRectangle.Bottom > destinationBitmap.Size.Height)) 
         {
            throw new ArgumentException("Destination rectangle must be located inside of destination bitmap.", "destinationRectangle");
         }       
         if (destinationRectangle.Width <= 0 || destinationRectangle.Height <= 0)
         {
            throw new ArgumentException("Width and height of destination rectangle must be greater than zero.");
         }
         if (sourceBitmap.Size != destinationRectangle.Size)
         {
            throw new ArgumentException("Size of destination rectangle must equals to size of source bitmap.", "destinationRectangle");
         }

         CopyBitmapPart(sourceBitmap, new Rectangle(0, 0, sourceBitmap.Width, sourceBitmap.Height), destinationBitmap, destinationRectangle);
      }
        
   }

}
