namespace Configurator.UI.Components.PropertyGridEx.CustomTypeEditors
{
    /// <summary>
    /// Types of a code requisite.
    /// </summary>
    public class CodeRequisiteTypeEditor : TypeDropDownEditor
    {
        protected override NodeType NodeType
        {
            get { return NodeType.CodeRequisite; }
        }
    }
}
