using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors
{
    /// <summary>
    /// Shows a collection as a summary with its count; it is changed through its editor only.
    /// </summary>
    public class CollectionTypeConverter : TypeConverter
    {
        protected virtual int GetCount(object value)
        {
            var items = value as IEnumerable;
            return items == null ? 0 : items.Cast<object>().Count();
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
                return string.Format(Program.Language["PropValue_Collection"], GetCount(value));
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
