namespace Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors
{
    /// <summary>
    /// Tab pages.
    /// </summary>
    public class TabsTypeConverter : CollectionTypeConverter
    {
    }
}
