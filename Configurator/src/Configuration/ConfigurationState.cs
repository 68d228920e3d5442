/*
 * The three states a configuration can be in: loading, saving or working.
 */
namespace Configurator.Configuration
{
    public enum ConfigurationState
    {
        Loading,
        Saving,
        Working
    }
}
