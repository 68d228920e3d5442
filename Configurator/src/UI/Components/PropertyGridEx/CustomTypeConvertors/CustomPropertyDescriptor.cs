/*
 * Wraps a property descriptor under a replaced attribute set, delegating texts, types, converter,
 * editor and value access to the wrapped one. Read-only state is fixed at construction from the
 * given attributes, falling back to the wrapped property. Setting a value writes through and then
 * raises this wrapper's own ValueChanged.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors
{
    /// <summary>
    /// A property descriptor with other attributes than the one it wraps; the last
    /// ReadOnlyAttribute among them decides whether the property is read-only.
    /// </summary>
    public class CustomPropertyDescriptor : PropertyDescriptor
    {
        private readonly PropertyDescriptor m_inner;
        private readonly bool m_readOnly;

        public CustomPropertyDescriptor(PropertyDescriptor inner, Attribute[] attributes)
            : base(inner, attributes)
        {
            m_inner = inner;
            ReadOnlyAttribute readOnly = attributes.OfType<ReadOnlyAttribute>().LastOrDefault();
            // The last ReadOnlyAttribute wins. For example, {ReadOnly(true), ReadOnly(false)}
            // makes the property editable even when the wrapped one is read-only.
            m_readOnly = readOnly != null ? readOnly.IsReadOnly : inner.IsReadOnly;
        }

        public override string DisplayName
        {
            get { return m_inner.DisplayName; }
        }

        public override string Category
        {
            get { return m_inner.Category; }
        }

        public override string Description
        {
            get { return m_inner.Description; }
        }

        public override Type ComponentType
        {
            get { return m_inner.ComponentType; }
        }

        public override Type PropertyType
        {
            get { return m_inner.PropertyType; }
        }

        public override bool IsReadOnly
        {
            get { return m_readOnly; }
        }

        /// <summary>
        /// A TypeConverterAttribute among the new attributes has no effect here, since the
        /// converter, like the editor, comes from the wrapped property.
        /// </summary>
        public override TypeConverter Converter
        {
            get { return m_inner.Converter; }
        }

        public override object GetEditor(Type editorBaseType)
        {
            return m_inner.GetEditor(editorBaseType);
        }

        public override object GetValue(object component)
        {
            return m_inner.GetValue(component);
        }

        public override void SetValue(object component, object value)
        {
            m_inner.SetValue(component, value);
            // ValueChanged handlers are held per descriptor instance, so this call is what reaches
            // handlers added on the wrapper rather than the wrapped descriptor.
            OnValueChanged(component, EventArgs.Empty);
        }

        public override bool CanResetValue(object component)
        {
            return m_inner.CanResetValue(component);
        }

        public override void ResetValue(object component)
        {
            m_inner.ResetValue(component);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return m_inner.ShouldSerializeValue(component);
        }
    }
}
