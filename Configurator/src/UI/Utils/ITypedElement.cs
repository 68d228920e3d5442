/*
 * Elements that report their type name as a read-only string.
 */
namespace Configurator.UI.Utils
{
    public interface ITypedElement
    {
        string TypeName { get; }
    }
}
