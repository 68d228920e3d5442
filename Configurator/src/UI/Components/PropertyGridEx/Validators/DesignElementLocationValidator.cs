/*
 * Takes a proposed X or Y and the DesignElement it is for, works out whether the element would
 * then lie wholly outside what contains it, and if so returns a PossibleMistakenValue warning
 * rather than a refusal. Each instance checks one axis, chosen when it is built.
 */
using System;
using Configurator.Configuration.Design;

namespace Configurator.UI.Components.PropertyGridEx.Validators
{
    /// <summary>
    /// Warns when a new X or Y puts the design element wholly outside its container.
    /// </summary>
    public class DesignElementLocationValidator : IValueValidator
    {
        public enum LocationValueType
        {
            Horizontal,
            Vertical
        }

        /// <summary>
        /// The axis this instance checks; it selects Width or Height for both the element and its
        /// container.
        /// </summary>
        private readonly LocationValueType m_type;

        public DesignElementLocationValidator(LocationValueType type)
        {
            m_type = type;
        }

        public ValueValidationResult Validate(object value, object valueContainer)
        {
            var element = valueContainer as DesignElement;
            int location;
            if (element == null || !int.TryParse(Convert.ToString(value), out location))
                return ValueValidationResult.Valid;

            int size = m_type == LocationValueType.Horizontal ? element.Width : element.Height;
            int containerSize;
            var parentElement = element.Parent as DesignElement;
            var document = element.Parent as DesignDocument;
            // An element nested in another element is measured against that element, a top-level
            // one against the document; any other parent skips the check.
            if (parentElement != null)
                containerSize = m_type == LocationValueType.Horizontal ? parentElement.Width : parentElement.Height;
            else if (document != null)
                containerSize = m_type == LocationValueType.Horizontal ? document.Width : document.Height;
            else
                return ValueValidationResult.Valid;

            // Example on the horizontal axis, container width 200 and element width 50: X 200
            // starts at the right edge and warns, X -50 ends at the left edge and warns, X -49
            // leaves one pixel inside and passes.
            if (location >= containerSize || location + size <= 0)
            {
                return new ValueValidationResult(ValueValidationResult.ValidationResultCategory.PossibleMistakenValue,
                    Program.Language["FMsg_ElementOutOfContainer"]);
            }
            return ValueValidationResult.Valid;
        }
    }
}
