/*
 * Delegate for events about changes to a container's elements, plus an interface that exposes a
 * DesignElementCollection.
 */
namespace Configurator.Configuration.Design
{
    public delegate void ContainerElementsChangedEventHandler(object sender, ContainerElementsChangedEventArgs e);

    public interface IElementContainer
    {
        DesignElementCollection Elements { get; }
    }
}
