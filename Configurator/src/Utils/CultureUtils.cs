/*
 * Builds a list of the display names of all cultures, with the Russian and English ones first and
 * the rest sorted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

namespace Configurator.Utils
{
    static class CultureUtils
    {
        public static IEnumerable<string> GetLanguagesOrdered()
        {
            List<string> languages = new List<string>();
            CultureInfo[] cultures = CultureInfo.GetCultures(CultureTypes.AllCultures);

            List<string> firstElements = new List<string>();
            string[] preferableLanguages = new string[] { "ru", "en" };
            int index;
            foreach(CultureInfo item in cultures)
            {
                index = Array.IndexOf(preferableLanguages, item.Name);

                // Insert clamps to the list end, so the order holds in any enumeration order: if
                // en is seen first it goes to 0, then ru at 0 gives [ru, en]; if ru is seen first
                // it gives [ru], then en at 1.
                if (index >=0)
                    firstElements.Insert(index < firstElements.Count ? index : firstElements.Count, item.DisplayName);
                else
                    languages.Add(item.DisplayName);
            }

            languages.Sort();

            languages.InsertRange(0, firstElements);

            return languages;
        }
    }
}
