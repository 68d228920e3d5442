/*
 * Progress of a save: still saving, ended with an error, or completed.
 */
namespace Configurator.UI.Utils
{
    public enum SavingState
    {
        Saving,
        Error,
        Completed
    }
}
