/*
 * Picks the icon shown beside a configuration tree node in WPF. Code and name requisites get a
 * special icon, other requisites a plain one, catalog groupings a grouping icon, and any other
 * value no image. Conversion runs one way only.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Imaging;

using Configurator.Configuration;

namespace Configurator.UI.Utils
{
    class ConfigurationNodeToImageSourceConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // This test comes before the plain Requisite test, so these two types get the special
            // icon even if they also pass that test.
            if (value is CodeRequisite || value is NameRequisite)
            {
                return new BitmapImage(new Uri("/Configurator;component/ImagesForWPF/SpecialRequisite.png", UriKind.RelativeOrAbsolute));
            }
            else if (value is Requisite)
            {
                return new BitmapImage(new Uri("/Configurator;component/ImagesForWPF/Requisite.png", UriKind.RelativeOrAbsolute));
            }
            else if (value is CatalogGrouping)
            {
                return new BitmapImage(new Uri("/Configurator;component/ImagesForWPF/Grouping.png", UriKind.RelativeOrAbsolute));
            }
            // Any other value, null included, yields null, so the binding shows no image.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only source-to-target bindings are supported; a two-way binding fails here.
            throw new NotSupportedException();
        }
        #endregion
    }
}
