/*
 * Delegate for events that pass a ControlEventArgs along with their sender.
 */
namespace Configurator.Configuration.Components.DesignEditor
{
    public delegate void ControlEventHandler(object sender, ControlEventArgs e);
}
