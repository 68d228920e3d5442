namespace Configurator.UI.Components.PropertyGridEx
{
    /// <summary>
    /// Outcome of an IValueValidator: an invalid value is refused, a possibly mistaken one is
    /// kept with a warning.
    /// </summary>
    public class ValueValidationResult
    {
        public enum ValidationResultCategory
        {
            ValidValue,
            InvalidValue,
            PossibleMistakenValue
        }

        public static readonly ValueValidationResult Valid = new ValueValidationResult(ValidationResultCategory.ValidValue, null);

        public ValueValidationResult(ValidationResultCategory category, string message)
        {
            Category = category;
            Message = message;
        }

        public ValidationResultCategory Category { get; private set; }

        public string Message { get; private set; }
    }
}
