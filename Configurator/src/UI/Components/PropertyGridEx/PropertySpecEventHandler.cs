/*
 * Delegate for events that pass a PropertySpecEventArgs along with their sender.
 */
namespace Configurator.UI.Components.PropertyGridEx
{
    public delegate void PropertySpecEventHandler(object sender, PropertySpecEventArgs e);
}
