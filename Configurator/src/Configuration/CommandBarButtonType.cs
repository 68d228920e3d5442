/*
 * Three kinds of command bar button: Main, Extract and Common.
 */
namespace Configurator.Configuration
{
    public enum CommandBarButtonType
    {
        Main,
        Extract,
        Common
    }
}
