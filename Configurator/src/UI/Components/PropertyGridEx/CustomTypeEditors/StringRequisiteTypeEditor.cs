namespace Configurator.UI.Components.PropertyGridEx.CustomTypeEditors
{
    /// <summary>
    /// Types of a name requisite.
    /// </summary>
    public class StringRequisiteTypeEditor : TypeDropDownEditor
    {
        protected override NodeType NodeType
        {
            get { return NodeType.StringRequisite; }
        }
    }
}
