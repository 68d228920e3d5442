using Configurator.UI.Components.PropertyGridEx.CustomTypeEditors;

namespace Configurator.UI.Components.PropertyGridEx.CustomTypeConvertors
{
    /// <summary>
    /// Types of a grid or table column.
    /// </summary>
    public class GridTableColumnTypeEditor : TypeDropDownEditor
    {
        protected override NodeType NodeType
        {
            get { return NodeType.GridTableColumn; }
        }
    }
}
