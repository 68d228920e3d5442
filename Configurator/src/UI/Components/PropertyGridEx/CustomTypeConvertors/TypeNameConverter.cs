/*
 * Maps type identifiers to their names in the current configuration tree language and back.
 * ConvertTo asks the language for the name. ConvertFrom first looks for a base type whose
 * localized name equals the whole text. Otherwise it replaces a localized prefix before the first
 * dot with its identifier and keeps the rest.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Configurator.Configuration;

namespace Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors
{
    /// <summary>
    /// Shows a type identifier ("String", "Catalog.Goods") by its name in the configuration tree
    /// language, and turns such a name back into the identifier.
    /// </summary>
    public class TypeNameConverter : StringConverter
    {
        private static readonly string[] BaseTypes = { "Undefined", "String", "Number", "DateTime", "Bool", "Picture" };
        private static readonly string[] Prefixes = { "Catalog", "Document", "Enum", "Numerator" };

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            var id = value as string;
            if (destinationType == typeof(string) && !string.IsNullOrEmpty(id))
                return ConfigurationTreeLanguage.GetCurrentLanguage().GetTypeName(id);
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as string;
            if (string.IsNullOrEmpty(text))
                return base.ConvertFrom(context, culture, value);
            ConfigurationTreeLanguage language = ConfigurationTreeLanguage.GetCurrentLanguage();
            // Base types are compared by their whole localized name, so a match returns the
            // identifier without any splitting.
            string baseType = BaseTypes.FirstOrDefault(t => language.GetTypeName(t) == text);
            if (baseType != null)
                return baseType;
            string[] parts = text.Split('.');
            // The prefix name is fetched with a trailing dot, which is then trimmed, and compared
            // with the text before the first dot.
            string prefix = Prefixes.FirstOrDefault(p => language.GetTypeName(p + ".").TrimEnd('.') == parts[0]);
            if (prefix != null)
                parts[0] = prefix;
            // Text whose first part matches no prefix comes back unchanged, so unknown names pass
            // through as identifiers.
            return string.Join(".", parts);
        }
    }
}
