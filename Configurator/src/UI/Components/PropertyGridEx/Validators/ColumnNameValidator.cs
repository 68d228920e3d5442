/*
 * Compares a proposed column name with the ColumnName of every other Requisite under the same
 * Parent, and on a clash returns InvalidValue naming the first clashing requisite by its Text.
 */
using System;
using System.Linq;
using Configurator.Configuration;

namespace Configurator.UI.Components.PropertyGridEx.Validators
{
    /// <summary>
    /// Refuses a column name that another requisite beside this one already has, in any case.
    /// </summary>
    public class ColumnNameValidator : IValueValidator
    {
        public ValueValidationResult Validate(object value, object valueContainer)
        {
            var requisite = valueContainer as Requisite;
            string name = Convert.ToString(value);
            // A requisite with no parent has no siblings to compare with, so any name passes.
            if (requisite == null || requisite.Parent == null)
                return ValueValidationResult.Valid;
            // The r != requisite test skips the requisite being edited, so keeping its own name is
            // no clash; 'Price' against 'PRICE' counts as one.
            Requisite other = requisite.Parent.Nodes.OfType<Requisite>()
                .FirstOrDefault(r => r != requisite && string.Equals(r.ColumnName, name, StringComparison.OrdinalIgnoreCase));
            if (other == null)
                return ValueValidationResult.Valid;
            return new ValueValidationResult(ValueValidationResult.ValidationResultCategory.InvalidValue,
                string.Format(Program.Language["FMsg_ColumnNameIsNotUnique"], other.Text));
        }
    }
}
