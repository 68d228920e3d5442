/*
 * Converts bools to and from the texts Program.Language gives for two keys. Subclasses replace the
 * keys to show other words, and any other value or type goes to BooleanConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors
{
    /// <summary>
    /// Shows a bool as the texts of Program.Language named by TrueKey and FalseKey.
    /// </summary>
    public class BooleanTypeConverter : BooleanConverter
    {
        protected virtual string TrueKey
        {
            get { return "PropValue_True"; }
        }

        protected virtual string FalseKey
        {
            get { return "PropValue_False"; }
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is bool)
                return Program.Language[(bool)value ? TrueKey : FalseKey];
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as string;
            // Text is compared exactly with the current language's two texts. Anything else, such
            // as the invariant "True", is left to the base converter's parsing.
            if (text == Program.Language[TrueKey])
                return true;
            if (text == Program.Language[FalseKey])
                return false;
            return base.ConvertFrom(context, culture, value);
        }
    }
}
