using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Configurator.UI.Utils;

namespace Configurator.UI.Components.PropertyGridEx
{
    /// <summary>
    /// One [Property] property of the object in a PropertyBag, with the value the grid holds for
    /// it.
    /// </summary>
    public class PropertySpec
    {
        public PropertySpec(PropertyInfo info, PropertyAttribute attribute, object value)
        {
            Info = info;
            Attribute = attribute;
            Value = value;
        }

        public string Name
        {
            get { return Info.Name; }
        }

        public PropertyInfo Info { get; private set; }

        public PropertyAttribute Attribute { get; private set; }

        public object Value { get; set; }

        /// <summary>
        /// Set once the grid has stored a value, even the same object edited in place.
        /// </summary>
        public bool Modified { get; set; }
    }

    /// <summary>
    /// The properties of a PropertyBag; the string indexer gives null for a name it lacks.
    /// </summary>
    public class PropertySpecCollection : Collection<PropertySpec>
    {
        public PropertySpec this[string name]
        {
            get { return this.FirstOrDefault(p => p.Name == name); }
        }
    }

    /// <summary>
    /// What the property grid shows in place of an object: the object's [Property] properties
    /// with their values held apart from it, so that they reach the object only when the owner
    /// writes them back (ApplyValues). Each new value is checked against its PropertyAttribute
    /// (Required, EmptyValue, InputFilter, ValueValidator) and refused with an ArgumentException
    /// that carries the message.
    /// </summary>
    public class PropertyBag : ICustomTypeDescriptor, IPropertiesEnumerator
    {
        private const string RequiredMessageKey = "FMsg_PropertyRequiresValue";
        private const string InvalidValueMessageKey = "FMsg_IvalidValue";

        private readonly PropertySpecCollection m_properties = new PropertySpecCollection();

        public PropertySpecCollection Properties
        {
            get { return m_properties; }
        }

        /// <summary>
        /// The object whose properties the bag holds.
        /// </summary>
        public object Value { get; private set; }

        /// <summary>
        /// Reads the [Property] properties of the object and their values into the bag.
        /// </summary>
        public void GetObjectProperties(object obj)
        {
            Value = obj;
            if (obj == null)
                return;
            foreach (PropertyInfo info in GetVisibleProperties(obj.GetType()))
            {
                var attribute = (PropertyAttribute)Attribute.GetCustomAttribute(info, typeof(PropertyAttribute), true);
                if (attribute != null && info.CanRead && info.GetIndexParameters().Length == 0)
                    m_properties.Add(new PropertySpec(info, attribute, info.GetValue(obj, null)));
            }
        }

        /// <summary>
        /// Puts an identifier back into the bag, as after a refused rename.
        /// </summary>
        public void SetId(string id)
        {
            PropertySpec spec = m_properties["Id"];
            if (spec != null)
                spec.Value = id;
        }

        /// <summary>
        /// The value the bag holds for the property, or the object's own value for a property the
        /// bag doesn't show.
        /// </summary>
        public object GetPropertyValue(string name)
        {
            PropertySpec spec = m_properties[name];
            if (spec != null)
                return spec.Value;
            PropertyInfo info = Value == null ? null : GetVisibleProperties(Value.GetType()).FirstOrDefault(p => p.Name == name);
            return info == null ? null : info.GetValue(Value, null);
        }

        /// <summary>
        /// Writes the values the grid changed to the object.
        /// </summary>
        /// <returns>The values they replaced, for <see cref="RestoreValues"/>.</returns>
        public IDictionary<PropertySpec, object> ApplyValues()
        {
            var previous = new Dictionary<PropertySpec, object>();
            foreach (PropertySpec spec in m_properties.Where(p => p.Modified && p.Info.CanWrite))
            {
                object current = spec.Info.GetValue(Value, null);
                if (Equals(current, spec.Value))
                    continue;
                previous[spec] = current;
                spec.Info.SetValue(Value, spec.Value, null);
            }
            return previous;
        }

        public void RestoreValues(IDictionary<PropertySpec, object> previous)
        {
            foreach (KeyValuePair<PropertySpec, object> pair in previous)
                pair.Key.Info.SetValue(Value, pair.Value, null);
        }

        /// <summary>
        /// The object behind a type descriptor context: the bag's object when the grid shows a
        /// bag.
        /// </summary>
        public static object GetSource(ITypeDescriptorContext context)
        {
            if (context == null)
                return null;
            var bag = context.Instance as PropertyBag;
            return bag != null ? bag.Value : context.Instance;
        }

        /// <summary>
        /// Public properties of the type, a property hidden by a "new" one left out.
        /// </summary>
        private static IEnumerable<PropertyInfo> GetVisibleProperties(Type type)
        {
            PropertyInfo[] all = type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
            return all.Where(p => !all.Any(q => q.Name == p.Name && q.DeclaringType.IsSubclassOf(p.DeclaringType)));
        }

        /// <summary>
        /// A property with FilterProperty is shown only while that property's value, the one in
        /// the bag if it is there, is one of FilterValues.
        /// </summary>
        private bool IsShown(PropertySpec spec)
        {
            string filterProperty = spec.Attribute.FilterProperty;
            if (string.IsNullOrEmpty(filterProperty))
                return true;
            object current = GetPropertyValue(filterProperty);
            return spec.Attribute.FilterValues != null && spec.Attribute.FilterValues.Any(v => Equals(v, current));
        }

        internal void SetValue(PropertySpec spec, object value, TypeConverter converter)
        {
            PropertyAttribute attribute = spec.Attribute;
            bool empty = value == null || (value is string && ((string)value).Length == 0);
            if (empty && attribute.Required)
                throw new ArgumentException(Program.Language[RequiredMessageKey]);
            if (empty && attribute.EmptyValue != null)
                value = attribute.EmptyValue;

            if (!string.IsNullOrEmpty(attribute.InputFilter) && value != null)
            {
                string text = value as string ?? converter.ConvertToString(value);
                if (!string.IsNullOrEmpty(text) &&
                    !Regex.IsMatch(text, attribute.InputFilter, RegexOptions.IgnoreCase | RegexOptions.Singleline))
                {
                    throw new ArgumentException(Program.Language[string.IsNullOrEmpty(attribute.InputFilterMessage)
                        ? InvalidValueMessageKey : attribute.InputFilterMessage]);
                }
            }

            Type type = spec.Info.PropertyType;
            if (value is IConvertible && !type.IsInstanceOfType(value) && !type.IsEnum)
                value = Convert.ChangeType(value, type, CultureInfo.CurrentCulture);

            string warning = null;
            if (attribute.ValueValidator != null)
            {
                var validator = (IValueValidator)Activator.CreateInstance(attribute.ValueValidator,
                    attribute.ValueValidatorParams ?? new object[0]);
                ValueValidationResult result = validator.Validate(value, Value);
                string message = string.IsNullOrEmpty(result.Message) ? Program.Language[InvalidValueMessageKey] : result.Message;
                if (result.Category == ValueValidationResult.ValidationResultCategory.InvalidValue)
                    throw new ArgumentException(message);
                if (result.Category == ValueValidationResult.ValidationResultCategory.PossibleMistakenValue)
                    warning = message;
            }

            spec.Value = value;
            spec.Modified = true;
            if (warning != null)
                WindowManager.ShowInformationMessage(warning);
        }

        #region ICustomTypeDescriptor

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        /// <summary>
        /// The class converter of the object, so that its CommonTypeConverter can change what the
        /// grid shows.
        /// </summary>
        public TypeConverter GetConverter()
        {
            return Value == null ? new TypeConverter() : TypeDescriptor.GetConverter(Value);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return null;
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return null;
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return EventDescriptorCollection.Empty;
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return EventDescriptorCollection.Empty;
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return GetProperties(null);
        }

        /// <summary>
        /// The shown properties, ordered by PropertyAttribute.Order.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            PropertyDescriptor[] descriptors = m_properties.Where(IsShown)
                .Select(p => (PropertyDescriptor)new PropertySpecDescriptor(this, p))
                .Where(d => attributes == null || d.Attributes.Contains(attributes))
                .OrderBy(d => ((PropertySpecDescriptor)d).Spec.Attribute.Order)
                .ToArray();
            return new PropertyDescriptorCollection(descriptors);
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        #endregion

        /// <summary>
        /// The grid's view of one PropertySpec: label, category and description through
        /// Program.Language, and the converter and editor that the attribute names.
        /// </summary>
        private class PropertySpecDescriptor : PropertyDescriptor
        {
            private readonly PropertyBag m_bag;
            private TypeConverter m_converter;

            public PropertySpecDescriptor(PropertyBag bag, PropertySpec spec)
                : base(spec.Name, CreateAttributes(spec))
            {
                m_bag = bag;
                Spec = spec;
            }

            public PropertySpec Spec { get; private set; }

            private static Attribute[] CreateAttributes(PropertySpec spec)
            {
                var attributes = new List<Attribute>
                {
                    spec.Attribute,
                    // A property without a setter stays editable through its editor (a collection
                    // changed in place).
                    new ReadOnlyAttribute(spec.Attribute.ReadOnly || (spec.Info.GetSetMethod() == null && spec.Attribute.Editor == null)),
                    // Other properties may be shown or hidden by this one's value.
                    RefreshPropertiesAttribute.All
                };
                if (spec.Attribute.TypeConverter != null)
                    attributes.Add(new TypeConverterAttribute(spec.Attribute.TypeConverter));
                if (spec.Attribute.Editor != null)
                    attributes.Add(new EditorAttribute(spec.Attribute.Editor, typeof(UITypeEditor)));
                return attributes.ToArray();
            }

            public override string DisplayName
            {
                get { return string.IsNullOrEmpty(Spec.Attribute.DisplayName) ? Name : Program.Language[Spec.Attribute.DisplayName]; }
            }

            public override string Category
            {
                get { return string.IsNullOrEmpty(Spec.Attribute.Category) ? base.Category : Program.Language[Spec.Attribute.Category]; }
            }

            public override string Description
            {
                get { return string.IsNullOrEmpty(Spec.Attribute.Description) ? "" : Program.Language[Spec.Attribute.Description]; }
            }

            public override Type ComponentType
            {
                get { return typeof(PropertyBag); }
            }

            public override Type PropertyType
            {
                get { return Spec.Info.PropertyType; }
            }

            public override bool IsReadOnly
            {
                get { return ((ReadOnlyAttribute)Attributes[typeof(ReadOnlyAttribute)]).IsReadOnly; }
            }

            public override TypeConverter Converter
            {
                get
                {
                    if (m_converter == null)
                    {
                        Type type = Spec.Attribute.TypeConverter;
                        m_converter = type == null ? TypeDescriptor.GetConverter(PropertyType) : (TypeConverter)CreateInstance(type);
                    }
                    return m_converter;
                }
            }

            public override object GetEditor(Type editorBaseType)
            {
                if (Spec.Attribute.Editor != null && editorBaseType == typeof(UITypeEditor))
                    return CreateInstance(Spec.Attribute.Editor);
                return base.GetEditor(editorBaseType);
            }

            public override object GetValue(object component)
            {
                return Spec.Value;
            }

            public override void SetValue(object component, object value)
            {
                m_bag.SetValue(Spec, value, Converter);
                OnValueChanged(component, EventArgs.Empty);
            }

            public override bool CanResetValue(object component)
            {
                return false;
            }

            public override void ResetValue(object component)
            {
            }

            public override bool ShouldSerializeValue(object component)
            {
                return false;
            }
        }
    }
}
