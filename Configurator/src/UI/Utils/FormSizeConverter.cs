/*
 * Formats a FormSize as "WidthxHeight" text; for example, width 800 and height 600 give "800x600".
 * Any other value, or a target that is not string, gives an empty string. Converting back is not
 * supported.
 */
using System;
using System.Windows.Data;

using Configurator.Configuration;

namespace Configurator.UI.Utils
{
    public class FormSizeConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (targetType == typeof(string) && value is FormSize)
            {
                return string.Format("{0}x{1}", ((FormSize)value).Width, ((FormSize)value).Height);
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
