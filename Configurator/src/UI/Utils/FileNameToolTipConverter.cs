/*
 * Provides the tooltip text for a file name. A null or empty value becomes null, so no tooltip
 * appears; anything else is shown as its string form. ConvertBack turns null into an empty string
 * for string targets and passes other targets through.
 */
using System;
using System.Windows.Data;

namespace Configurator.UI.Utils
{
    class FileNameToolTipConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null && !String.IsNullOrEmpty(value.ToString()))
            {
                return value.ToString();
            }
            return null;        
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (targetType == typeof(string))
            {
                if (value != null)
                {
                    return value.ToString();
                }
                else
                {
                    return string.Empty;
                }
            }

            return value;
        }
        #endregion
    }
}
