/*
 * Exposes a read-only base path string for property help.
 */
namespace Configurator.UI.Utils
{
    public interface IPropertyHelpBase
    {
        string PropertyHelpBasePath { get; }
    }
}
