using System;

namespace Configurator.UI.Components.PropertyGridEx.Validators
{
    /// <summary>
    /// Refuses text that is not a GUID; an empty value passes.
    /// </summary>
    public class GuidValueValidator : IValueValidator
    {
        public ValueValidationResult Validate(object value, object valueContainer)
        {
            string text = Convert.ToString(value);
            Guid guid;
            if (text.Length == 0 || Guid.TryParse(text, out guid))
                return ValueValidationResult.Valid;
            return new ValueValidationResult(ValueValidationResult.ValidationResultCategory.InvalidValue,
                Program.Language["FMsg_InvalidGuid"]);
        }
    }
}
