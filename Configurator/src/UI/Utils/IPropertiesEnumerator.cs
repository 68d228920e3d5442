/*
 * Returns the value of a property looked up by its string name.
 */
namespace Configurator.UI.Utils
{
    public interface IPropertiesEnumerator
    {
        object GetPropertyValue(string name);
    }
}
