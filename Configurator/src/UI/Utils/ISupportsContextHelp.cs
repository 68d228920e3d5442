/*
 * Objects that supply a HelpCommand for context help.
 */
namespace Configurator.UI.Utils
{
    public interface ISupportsContextHelp
    {
        HelpCommand GetCommand();
    }
}
