using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Configurator.Utils.ImageProcessing {
    /// <summary>
    /// Supports Bitmap related functions provides support for Bitmap.PixelFormat.Format32bppArgb.
    /// </summary>
    internal static class Bitmap32Functions {
        /// <summary>
        /// Copies <paramref name="sourceRectangle"/> of <paramref name="sourceBitmap"/> image to <paramref name="destinationRectangle"/>.
        /// </summary>
        /// <param name="sourceBitmap">A source image.</param>
        /// <param name="sourceRectangle">An source rectangle, where is an image take.</param>
        /// <param name="destinationBitmap">A destination image.</param>
        /// <param name="destinationRectangle">A destination rectangle, where is an image setted.</param>
        /// <exception cref="ArgumentNullException"><paramref name="sourceBitmap"/> or <paramref name="destinationBitmap"/> is null</exception>
        /// <exception cref="System.ArgumentException">
        /// <paramref name="sourceBitmap"/>.<see cref="Bitmap.PixelFormat"/> != PixelFormat.Format32bppArgb,
        /// <paramref name="destinationBitmap"/>.<see cref="Bitmap.PixelFormat"/> != PixelFormat.Format32bppArgb, 
        /// <paramref name="destinationRectangle"/> is not inside of <paramref name="destinationBitmap"/>,
        /// <paramref name="sourceRectangle"/> is not inside of <paramref name="sourceBitmap"/>,
        /// <paramref name="sourceRectangle"/>.Height is less or equal zero,
        /// <paramref name="destinationRectangle"/>.Height is less or equal zero,
        /// <paramref name="sourceRectangle"/>.Width is less or equal zero,
        /// <paramref name="destinationRectangle"/>.Width is less or equal zero
        /// or <paramref name="destinationRectangle"/>.Size != <paramref name="sourceRectangle"/>.Size
        /// </exception>
        public static unsafe void CopyBitmapPart(Bitmap sourceBitmap, Rectangle sourceRectangle, Bitmap destinationBitmap,
                                                 Rectangle destinationRectangle) {
            #region Checks
            // Checks for null argument
            if (sourceBitmap == null) {
                throw new ArgumentNullException("sourceBitmap");
            }
            if (destinationBitmap == null) {
                throw new ArgumentNullException("destinationBitmap");
            }
            // Checks for ARGB pixel format
            if (sourceBitmap.PixelFormat != PixelFormat.Format32bppArgb) {
                throw new ArgumentException("Bitmap pixel formats other than Format32bppRgb are not supported.", "sourceBitmap");
            }
            if (destinationBitmap.PixelFormat != PixelFormat.Format32bppArgb) {
                throw new ArgumentException("Bitmap pixel formats other than Format32bppRgb are not supported.", "destinationBitmap");
            }
            // Checks for correct rectangles
            if (sourceRectangle.Left < 0 || sourceRectangle.Top < 0 || sourceRectangle.Right > sourceBitmap.Size.Width ||
                sourceRectangle.Bottom > sourceBitmap.Size.Height) {
                throw new ArgumentException("Source rectangle must be located inside of source bitmap.", "sourceRectangle");
            }
            if (destinationRectangle.Left < 0 || destinationRectangle.Top < 0 || destinationRectangle.Right > destinationBitmap.Size.Width ||
                destinationRectangle.Bottom > destinationBitmap.Size.Height) {
                throw new ArgumentException("Destination rectangle must be located inside of destination bitmap.", "destinationRectangle");
            }
            if (sourceRectangle.Width <= 0 || sourceRectangle.Height <= 0) {
                throw new ArgumentException("Width and height of source rectangle must be greater than zero.");
            }
            if (destinationRectangle.Width <= 0 || destinationRectangle.Height <= 0) {
                throw new ArgumentException("Width and height of destination rectangle must be greater than zero.");
            }
            if (sourceRectangle.Size != destinationRectangle.Size) {
                throw new ArgumentException("Size of destination rectangle must equals to size of source rectangle.", "destinationRectangle");
            }
            #endregion
            // Creating BitmapData for writing and reading
            BitmapData image32Data = null;
            // Both stay null until locked, so the finally block unlocks only those bitmaps that
            // were actually locked, even if the second LockBits call throws.
            BitmapData bitmapData = null;
            try {
                // Locks only the rectangles, so Scan0 points at the rectangle's first pixel and
                // Stride still spans a full bitmap row.
                image32Data = destinationBitmap.LockBits(destinationRectangle, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                bitmapData = sourceBitmap.LockBits(sourceRectangle, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                // Setting bitmap data
                for (int i = 0; i < sourceRectangle.Height; i++) {
                    // Rows are addressed by Stride, not by width times four, because Stride covers
                    // a whole bitmap row. Each row copies Width * 4 bytes, four bytes per 32-bit
                    // pixel; for example a 16-pixel-wide rectangle copies 64 bytes per row.
                    byte* image32Pointer = (byte*)(image32Data.Scan0 + i*image32Data.Stride);
                    byte* bitmapPointer = (byte*)(bitmapData.Scan0 + i*bitmapData.Stride);
                    // Copies raw bytes, alpha included, with no blending, so the destination
                    // pixels are overwritten.
                    for (int j = 0; j < sourceRectangle.Width*4; j++) {
                        image32Pointer[j] = bitmapPointer[j];
                    }
                }
            }
            finally {
                if (image32Data != null) {
                    destinationBitmap.UnlockBits(image32Data);
                }
                if (bitmapData != null) {
                    sourceBitmap.UnlockBits(bitmapData);
                }
            }
        }

        /// <summary>
        /// Returns a new image holding <paramref name="sourceRectangle"/> of <paramref name="sourceBitmap"/>.
        /// </summary>
        /// <param name="sourceBitmap">A source image.</param>
        /// <param name="sourceRectangle">An source rectangle, where is an image take.</param>
        /// <returns>A new Format32bppArgb image of the size of <paramref name="sourceRectangle"/>.</returns>
        public static Bitmap GetBitmapPart(Bitmap sourceBitmap, Rectangle sourceRectangle) {
            #region Checks
            // Checks for null argument
            if (sourceBitmap == null) {
                throw new ArgumentNullException("sourceBitmap");
            }
            // Checks for ARGB pixel format
            if (sourceBitmap.PixelFormat != PixelFormat.Format32bppArgb) {
                throw new ArgumentException("Bitmap pixel formats other than Format32bppRgb are not supported.", "sourceBitmap");
            }
            // Checks for correct rectangle
            if (sourceRectangle.Left < 0 || sourceRectangle.Top < 0 || sourceRectangle.Right > sourceBitmap.Size.Width ||
                sourceRectangle.Bottom > sourceBitmap.Size.Height) {
                throw new ArgumentException("Source rectangle must be located inside of source bitmap.", "sourceRectangle");
            }
            if (sourceRectangle.Width <= 0 || sourceRectangle.Height <= 0) {
                throw new ArgumentException("Width and height of source rectangle must be greater than zero.");
            }
            #endregion
            // The result always starts at the origin, so only the source rectangle is checked
            // here; the remaining checks are repeated by CopyBitmapPart.
            Bitmap result = new Bitmap(sourceRectangle.Width, sourceRectangle.Height, PixelFormat.Format32bppArgb);
            CopyBitmapPart(sourceBitmap, sourceRectangle, result, new Rectangle(0, 0, sourceRectangle.Width, sourceRectangle.Height));
            return result;
        }

        /// <summary>
        /// Copies the whole <paramref name="sourceBitmap"/> image to <paramref name="destinationRectangle"/> of <paramref name="destinationBitmap"/>.
        /// </summary>
        /// <param name="sourceBitmap">A source image.</param>
        /// <param name="destinationBitmap">A destination image.</param>
        /// <param name="destinationRectangle">A destination rectangle, where is an image setted.</param>
        public static void SetBitmapPart(Bitmap sourceBitmap, Bitmap destinationBitmap, Rectangle destinationRectangle) {
            #region Checks
            // Checks for null argument
            if (sourceBitmap == null) {
                throw new ArgumentNullException("sourceBitmap");
            }
            if (destinationBitmap == null) {
                throw new ArgumentNullException("destinationBitmap");
            }
            // Checks for ARGB pixel format
            if (sourceBitmap.PixelFormat != PixelFormat.Format32bppArgb) {
                throw new ArgumentException("Bitmap pixel formats other than Format32bppRgb are not supported.", "sourceBitmap");
            }
            if (destinationBitmap.PixelFormat != PixelFormat.Format32bppArgb) {
                throw new ArgumentException("Bitmap pixel formats other than Format32bppRgb are not supported.", "destinationBitmap");
            }
            // Checks for correct rectangle
            if (destinationRectangle.Left < 0 || destinationRectangle.Top < 0 || destinationRectangle.Right > destinationBitmap.Size.Width ||
                destinationRectangle.Bottom > destinationBitmap.Size.Height) {
                throw new ArgumentException("Destination rectangle must be located inside of destination bitmap.", "destinationRectangle");
            }
            if (destinationRectangle.Width <= 0 || destinationRectangle.Height <= 0) {
                throw new ArgumentException("Width and height of destination rectangle must be greater than zero.");
            }
            // The whole source is copied, so the destination rectangle must match the source size
            // exactly.
            if (sourceBitmap.Size != destinationRectangle.Size) {
                throw new ArgumentException("Size of destination rectangle must equals to size of source bitmap.", "destinationRectangle");
            }
            #endregion
            CopyBitmapPart(sourceBitmap, new Rectangle(0, 0, sourceBitmap.Width, sourceBitmap.Height), destinationBitmap, destinationRectangle);
        }
    }
}
