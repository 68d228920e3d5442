/*
 * Whether text comes straight from a value or from a dictionary.
 */
namespace Configurator.Configuration.FormElements
{
    public enum TextSourceType
    {
        Value, Dictionary
    }
}
