/*
 * Converts between View objects and the text that the property grid edits. Typed text that starts
 * with a bracketed word becomes a dictionary View holding only that word. Any other text becomes a
 * text View holding the whole text. Display goes through View.ToString, and it uses the main
 * dictionary of the current document while one is open.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;
using Configurator.Configuration;

namespace Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors
{
    /// <summary>
    /// Shows a View as "&lt;key&gt; text" for a dictionary key and as the text itself otherwise;
    /// typed text becomes a text View, and "&lt;key&gt;" at its start a dictionary View.
    /// </summary>
    public class ViewTypeConverter : TypeConverter
    {
        /// <summary>
        /// Only word characters (letters, digits, underscore) between the brackets form a key, and
        /// the key must start the text.
        /// </summary>
        private static readonly Regex DictionaryKey = new Regex(@"^<(\w+)>");

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as string;
            if (text == null)
                return base.ConvertFrom(context, culture, value);
            Match match = DictionaryKey.Match(text);
            // Text after the key is dropped, so "<Save> text" yields a dictionary View whose key
            // is "Save".
            return match.Success ? new View(ViewType.Dictionary, match.Groups[1].Value) : new View(ViewType.Text, text);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            var view = value as View;
            if (destinationType == typeof(string) && view != null)
            {
                // Without an open document the View falls back to its plain ToString.
                return ConfigurationDocument.Current == null
                    ? view.ToString()
                    : view.ToString(ConfigurationDocument.Current.MainDictionaryRU, true);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
