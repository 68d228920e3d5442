/*
 * Two view kinds, Text and Dictionary, with the same members as TextType.
 */
namespace Configurator.Configuration
{
    public enum ViewType
    {
        Text,
        Dictionary
    }
}
