/*
 * One-way WPF value converters, plus a TreeViewItem style selector that picks a style by the
 * item's configuration type.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;
using System.Globalization;
using Configurator.UI.Utils;
using System.Windows.Media.Animation;
using Configurator.Configuration;
using Configurator.Configuration.Design;

namespace Configurator.UI.Components.PropertyGridEx.Components
{
	public class ImageConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Expects a System.Drawing.Image, which is copied into a new Bitmap before conversion
			// to a WPF image source.
			return WpfUtils.BitmapToImageSource(new System.Drawing.Bitmap((System.Drawing.Image)value));
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}

	public class WidthConverter : IMultiValueConverter
	{
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			Vector offset = VisualTreeHelper.GetOffset((FrameworkElement)values[1]);
			Control root = (Control)values[2];
			// values holds a double width, the element and the root Control. Returns the width
			// minus the element's X offset within the root and the root's side padding: 300, 40, 5
			// and 5 give 250.
			return (double)values[0] - ((UIElement)((FrameworkElement)values[1]).Parent).TranslatePoint(new Point(offset.X, offset.Y), root).X
				 - root.Padding.Left - root.Padding.Right;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}

	public class TreeViewItemStyleSelector : StyleSelector
	{
		public override Style SelectStyle(object item, DependencyObject container)
		{
			// Image lists and icons get resource styles looked up from the container; any other
			// item or container gets null, meaning the default style.
			if (container is TreeViewItem)
			{
				if (item is ConfigurationImageList)
					return (Style)((Control)container).FindResource("ImageListItemContainerStyle");
				else if (item is ConfigurationIcon)
					return (Style)((Control)container).FindResource("IconItemContanerStyle");
			}
			return null;
		}
	}
}
