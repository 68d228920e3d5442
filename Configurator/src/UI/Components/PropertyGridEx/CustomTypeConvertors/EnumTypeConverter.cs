/*
 * Converts enum values to the Program.Language text named by each member's DescriptionAttribute,
 * and back by comparing text against every member. Members without the attribute show their name.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors
{
    /// <summary>
    /// Shows an enum value as the Program.Language text of its [Description] key, or as its name
    /// when it has none.
    /// </summary>
    public class EnumTypeConverter : EnumConverter
    {
        public EnumTypeConverter(Type type)
            : base(type)
        {
        }

        private string GetText(object value)
        {
            // GetName returns null for a value that is no single named member, such as a
            // combination of flags. The empty name then finds no field, and the value's ToString
            // is shown.
            FieldInfo field = EnumType.GetField(Enum.GetName(EnumType, value) ?? "");
            var description = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return description == null ? value.ToString() : Program.Language[description.Description];
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null && EnumType.IsInstanceOfType(value))
                return GetText(value);
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as string;
            if (text != null)
            {
                foreach (object item in Enum.GetValues(EnumType))
                {
                    // The first member whose text equals the input wins, so members whose keys
                    // give the same text all read back as the earlier one. Unmatched text goes to
                    // EnumConverter, which parses member names.
                    if (GetText(item) == text)
                        return item;
                }
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
