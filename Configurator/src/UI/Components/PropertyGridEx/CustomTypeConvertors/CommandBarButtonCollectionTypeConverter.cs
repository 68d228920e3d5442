namespace Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors
{
    /// <summary>
    /// Command bar buttons.
    /// </summary>
    public class CommandBarButtonCollectionTypeConverter : CollectionTypeConverter
    {
    }
}
