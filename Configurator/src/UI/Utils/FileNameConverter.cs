/*
 * Turns a configuration file path into caption text and back. A non-empty path is shortened by
 * SystemUtils.TruncatePath with a limit of 30. An empty or null path shows the localized "not
 * saved" label, which ConvertBack maps back to an empty string.
 */
using System;
using System.Windows.Data;

using Configurator.Utils;

namespace Configurator.UI.Utils
{
    class FileNameConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (targetType == typeof(string))
            {
                // The cast means a non-string value throws InvalidCastException, while null and
                // empty both take the label branch.
                if (!String.IsNullOrEmpty((string)value))
                {
                    return SystemUtils.TruncatePath(value.ToString(), 30);
                }
                else
                {
                    return Program.Language["CRW_NotSavedConfiguration"];
                }
            }

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (targetType == typeof(string))
            {
                // Any text other than the label comes back unchanged; it is not expanded back to
                // the full path.
                if (value.ToString() != Program.Language["CRW_NotSavedConfiguration"])
                {
                    return value.ToString();
                }
                else
                {
                    return string.Empty;
                }
            }

            // For target types other than string, the value passes through untouched in both
            // directions.
            return value;
        }
        #endregion
    }
}
