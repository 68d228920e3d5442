/*
 * Converts a colour held as a signed ARGB int to eight hex digits with a leading "#" and back,
 * alpha first. Text of six digits or fewer is read as RGB with full alpha.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors
{
    /// <summary>
    /// Shows an ARGB colour number as "#AARRGGBB"; "#RRGGBB" is read as an opaque colour.
    /// </summary>
    public class ColorStringTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as string;
            if (text == null)
                return base.ConvertFrom(context, culture, value);
            string digits = text.TrimStart('#');
            // Short text is padded on the left to six digits, then gets alpha FF, so "#FF0000"
            // becomes "FFFF0000" and "F00" becomes "FF000F00".
            if (digits.Length <= 6)
                digits = "FF" + digits.PadLeft(6, '0');
            int color;
            // HexNumber parsing into an int keeps the raw bits, so FFFF0000 comes back as a
            // negative number. Non-hex characters or too large a value throw the localized error.
            if (!int.TryParse(digits, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out color))
                throw new ArgumentException(Program.Language["FMsg_IvalidValue"]);
            return color;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // X8 writes all 32 bits as digits, so -65536 shows as "#FFFF0000" and round-trips
            // through ConvertFrom.
            if (destinationType == typeof(string) && value is int)
                return "#" + ((int)value).ToString("X8");
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
