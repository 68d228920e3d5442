namespace Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors
{
    /// <summary>
    /// Grid or table columns.
    /// </summary>
    public class GridTableColumnCollectionTypeConverter : CollectionTypeConverter
    {
    }
}
