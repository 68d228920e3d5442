/*
 * Whether text is plain text or comes from a dictionary.
 */
namespace Configurator.Configuration
{
    public enum TextType
    {
        Text,
        Dictionary
    }
}
