using System;

namespace Configurator.UI.Components.PropertyGridEx
{
    /// <summary>
    /// Marks a property that the property grid shows. DisplayName, Category, Description and
    /// InputFilterMessage are keys of Program.Language; a property without DisplayName is shown
    /// under its own name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class PropertyAttribute : Attribute
    {
        public string DisplayName { get; set; }

        public string Category { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Topic under the IPropertyHelpBase.PropertyHelpBasePath of the edited object.
        /// </summary>
        public string HelpTopicPath { get; set; }

        /// <summary>
        /// Place of the property among the others; equal orders keep the declaration order.
        /// </summary>
        public int Order { get; set; }

        public bool ReadOnly { get; set; }

        /// <summary>
        /// Regular expression that the text of a new value must match.
        /// </summary>
        public string InputFilter { get; set; }

        public string InputFilterMessage { get; set; }

        /// <summary>
        /// An empty value is refused.
        /// </summary>
        public bool Required { get; set; }

        /// <summary>
        /// Value stored in place of an empty one.
        /// </summary>
        public object EmptyValue { get; set; }

        public Type TypeConverter { get; set; }

        public Type Editor { get; set; }

        /// <summary>
        /// IValueValidator type, created with ValueValidatorParams as its constructor arguments.
        /// </summary>
        public Type ValueValidator { get; set; }

        public object[] ValueValidatorParams { get; set; }

        /// <summary>
        /// Name of another property of the same object; this property is shown only while that
        /// property's value is one of FilterValues.
        /// </summary>
        public string FilterProperty { get; set; }

        public object[] FilterValues { get; set; }
    }
}
