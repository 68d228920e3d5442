/*
 * Parses the value as a whole number in the invariant culture and returns InvalidValue when
 * parsing fails or the number lies outside the bounds given at construction; both bounds are
 * inclusive.
 */
using System;
using System.Globalization;

namespace Configurator.UI.Components.PropertyGridEx.Validators
{
    /// <summary>
    /// Refuses a number outside [min, max] and text that is no whole number.
    /// </summary>
    public class NumberValueValidator : IValueValidator
    {
        private readonly int m_min;
        private readonly int m_max;

        public NumberValueValidator(int min, int max)
        {
            m_min = min;
            m_max = max;
        }

        public ValueValidationResult Validate(object value, object valueContainer)
        {
            long number;
            // Parsing into long lets text beyond the int range, such as 3000000000, parse and then
            // fail the range test with the range message; an empty or null value fails here with
            // the number message.
            if (!long.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
            {
                return new ValueValidationResult(ValueValidationResult.ValidationResultCategory.InvalidValue,
                    Program.Language["FMsg_InvalidNumber"]);
            }
            if (number < m_min || number > m_max)
            {
                return new ValueValidationResult(ValueValidationResult.ValidationResultCategory.InvalidValue,
                    string.Format(Program.Language["FMsg_NumberOutOfRange"], m_min, m_max));
            }
            return ValueValidationResult.Valid;
        }
    }
}
