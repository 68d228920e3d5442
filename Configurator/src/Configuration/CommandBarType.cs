/*
 * Separates a global command bar from a command bar that belongs to a form.
 */
namespace Configurator.Configuration
{
    public enum CommandBarType
    {
        Global,
        Form
    }
}
