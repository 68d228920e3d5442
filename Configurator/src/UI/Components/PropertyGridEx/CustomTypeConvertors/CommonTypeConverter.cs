using System;
using System.ComponentModel;
using System.Linq;

namespace Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors
{
    /// <summary>
    /// Base of the class converters that change which properties of a PropertyBag the grid
    /// shows; Sort puts them in PropertyAttribute.Order.
    /// </summary>
    public class CommonTypeConverter : TypeConverter
    {
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return Sort(TypeDescriptor.GetProperties(value, attributes));
        }

        /// <summary>
        /// The properties ordered by PropertyAttribute.Order; equal orders keep their places.
        /// </summary>
        protected PropertyDescriptorCollection Sort(PropertyDescriptorCollection properties)
        {
            PropertyDescriptor[] sorted = properties.Cast<PropertyDescriptor>()
                .OrderBy(p => { var attribute = (PropertyAttribute)p.Attributes[typeof(PropertyAttribute)]; return attribute == null ? 0 : attribute.Order; })
                .ToArray();
            return new PropertyDescriptorCollection(sorted);
        }
    }
}
