/*
 * Offers language names drawn from the neutral cultures known to .NET, each written in its own
 * language and title case, with duplicates removed and sorted. The list is only a suggestion, so
 * any typed name is kept.
 */
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors
{
    /// <summary>
    /// Offers the languages by their own names ("Русский", "English"); another name may be typed.
    /// </summary>
    public class LanguageNamesTypeConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return false;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // The invariant culture has an empty Name and is left out.
            string[] names = CultureInfo.GetCultures(CultureTypes.NeutralCultures)
                .Where(c => !string.IsNullOrEmpty(c.Name))
                .Select(c => c.TextInfo.ToTitleCase(c.NativeName))
                .Distinct().OrderBy(n => n).ToArray();
            return new StandardValuesCollection(names);
        }
    }
}
