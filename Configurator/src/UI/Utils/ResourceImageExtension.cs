/*
 * Turns GDI+ bitmaps into WPF image sources and offers a XAML markup extension that loads a named
 * bitmap from the project resources this way.
 */
namespace Configurator.UI.Utils
{
	#region Using directives

	using System;
	using System.Drawing;
	using System.Resources;
	using System.Windows.Markup;
	using System.Windows.Media;
	using Configurator.Properties;
	using System.Windows.Interop;
	using System.Windows;
	using System.Windows.Media.Imaging;
	using System.Runtime.InteropServices;

	#endregion

	public static class WpfUtils
	{
		public static ImageSource BitmapToImageSource(Bitmap image)
		{
			// The GDI handle from GetHbitmap belongs to the caller, so finally deletes it once the
			// BitmapSource is built, even if creation throws.
			var hBitmap = image.GetHbitmap();
			try
			{
				return Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
			}
			finally
			{
				DeleteObject(hBitmap);
			}
		}

		[DllImport("gdi32.dll")]
		private static extern bool DeleteObject(IntPtr hObject);
	}

	[MarkupExtensionReturnType(typeof(ImageSource))]
	public class ResourceImageExtension : MarkupExtension
	{
		public string Image { get; set; }

		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			// A null Image yields null; the resource bitmap is disposed after conversion.
			if (Image != null)
			{
				var manager = new ResourceManager(typeof (Resources));
				using (var bitmap = (Bitmap) manager.GetObject(Image))
				{
					return WpfUtils.BitmapToImageSource(bitmap);
				}
			}
			return null;
		}
	}
}
