namespace Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors
{
    /// <summary>
    /// Combo box items.
    /// </summary>
    public class ComboboxItemsConverter : CollectionTypeConverter
    {
    }
}
