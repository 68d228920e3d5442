using System;

namespace Configurator.UI.Components.PropertyGridEx
{
    /// <summary>
    /// A property of a PropertyBag and a value of it.
    /// </summary>
    public class PropertySpecEventArgs : EventArgs
    {
        public PropertySpecEventArgs(PropertySpec property, object value)
        {
            Property = property;
            Value = value;
        }

        public PropertySpec Property { get; private set; }

        public object Value { get; set; }
    }
}
