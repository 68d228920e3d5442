/*
 * Parses typed column widths into ColumnWidth values, as percent when a percent sign follows the
 * digits and as pixels otherwise. Widths are shown through ColumnWidth's own text.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;
using Configurator.Configuration.Design;

namespace Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors
{
    /// <summary>
    /// Shows a column width as "40 px" or "25 %"; typed text with "%" gives a percentage, a bare
    /// number pixels.
    /// </summary>
    public class ColumnWidthConverter : TypeConverter
    {
        /// <summary>
        /// The pattern is anchored only at the start, so any text after the digits and optional
        /// sign, such as " px", is ignored. "25 %" reads as percent because spaces may precede the
        /// sign.
        /// </summary>
        private static readonly Regex WidthText = new Regex(@"^\s*(\d+)\s*(%?)");

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as string;
            if (text == null)
                return base.ConvertFrom(context, culture, value);
            Match match = WidthText.Match(text);
            if (!match.Success)
                throw new ArgumentException(Program.Language["FMsg_InvalidNumber"]);
            // The digits are passed on as text, unchecked for range. Text such as "abc" or "-5"
            // fails the pattern and throws before this point.
            return new ColumnWidth(match.Groups[2].Value == "%" ? WidthType.Procent : WidthType.Absolute, match.Groups[1].Value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is ColumnWidth)
                return value.ToString();
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
