/*
 * Checks a proposed cell height against the bounds of the DesignTableBoxColumn that holds it and
 * returns InvalidValue with a range message when it lies outside.
 */
using System;
using Configurator.Configuration.Design;

namespace Configurator.UI.Components.PropertyGridEx.Validators
{
    /// <summary>
    /// Refuses a cell height outside the column's minimal and maximal heights; a maximal height
    /// of 0 sets no upper bound.
    /// </summary>
    public class CellHeightValidator : IValueValidator
    {
        public ValueValidationResult Validate(object value, object valueContainer)
        {
            var column = valueContainer as DesignTableBoxColumn;
            int height;
            // A container that is not a column, or text that is no integer, passes here without
            // any check.
            if (column == null || !int.TryParse(Convert.ToString(value), out height))
                return ValueValidationResult.Valid;
            // Example: with MinimalHeight 10 and MaximalHeight 0, 5 fails, 5000 passes, and the
            // message shows the range as 10 to ∞.
            if (height < column.MinimalHeight || (column.MaximalHeight > 0 && height > column.MaximalHeight))
            {
                return new ValueValidationResult(ValueValidationResult.ValidationResultCategory.InvalidValue,
                    string.Format(Program.Language["FMsg_NumberOutOfRange"], column.MinimalHeight,
                        column.MaximalHeight > 0 ? column.MaximalHeight.ToString() : "∞"));
            }
            return ValueValidationResult.Valid;
        }
    }
}
