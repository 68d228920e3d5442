/*
 * Delegate for events that carry ItemsChangedEventArgs along with their sender.
 */
namespace Configurator.Configuration.Design
{
    public delegate void ItemsChangedHandler(object sender, ItemsChangedEventArgs e);
}
