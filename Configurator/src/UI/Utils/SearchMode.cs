/*
 * Whether a search only finds matches or also replaces them.
 */
namespace Configurator.UI.Utils
{
    public enum SearchMode
    {
        Find,
        Replace
    }
}
