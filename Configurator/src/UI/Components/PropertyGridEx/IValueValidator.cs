/*
 * Checks a value in the context of the object that contains it and returns a
 * ValueValidationResult.
 */
namespace Configurator.UI.Components.PropertyGridEx
{
    public interface IValueValidator
    {
        ValueValidationResult Validate(object value, object valueContainer);
    }
}
