namespace Configurator.UI.Components.PropertyGridEx.CustomTypeEditors
{
    /// <summary>
    /// Catalogs and documents a data grid shows.
    /// </summary>
    public class GridDataSourceEditor : TypeDropDownEditor
    {
        protected override NodeType NodeType
        {
            get { return NodeType.GridDataSource; }
        }
    }
}
