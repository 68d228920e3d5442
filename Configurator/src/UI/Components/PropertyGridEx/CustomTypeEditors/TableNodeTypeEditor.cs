namespace Configurator.UI.Components.PropertyGridEx.CustomTypeEditors
{
    /// <summary>
    /// Types of a table requisite.
    /// </summary>
    public class TableNodeTypeEditor : TypeDropDownEditor
    {
        protected override NodeType NodeType
        {
            get { return NodeType.TableRequisite; }
        }
    }
}
