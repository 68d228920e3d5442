/*
 * Turns text typed into a property grid into a number: empty text becomes 0 as a double, text with
 * a comma becomes a double, and any other text becomes an int. Values are shown back as strings.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors
{
	internal class NumberTypeConverter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (string.IsNullOrEmpty((string)value)) { return 0D; }

			if (((string)value).Contains(","))
			{
				return Convert.ToDouble((string)value);
			}

			try 
			{
				return Convert.ToInt32((string)value);
			} 
			catch(OverflowException)
			{
				return int.MaxValue;
			}
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return destinationType == typeof(int) || destinationType == typeof(double);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			// Returns a string whatever destinationType is requested.
			return Convert.ToString(value);
		}
	}
}
