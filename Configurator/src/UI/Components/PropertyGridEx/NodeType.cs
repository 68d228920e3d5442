/*
 * Node kinds: All, plus constants, several requisite kinds, grid columns and grid data sources.
 */
namespace Configurator.UI.Components.PropertyGridEx
{
    public enum NodeType
    {
        All,
        Constant,
        CodeRequisite,
        StringRequisite,
        GridTableColumn,
        TableRequisite,
        GridDataSource
    }
}
