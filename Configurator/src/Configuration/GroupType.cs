/*
 * Seven group kinds, covering catalog elements, images, dictionaries, icons, fonts and resources.
 */
namespace Configurator.Configuration
{
    public enum GroupType
    {
        CatalogElements,
        ElementGroup,
        Images,
        Dictionaries,
        Icons,
        Fonts,
        Resources
    }
}
