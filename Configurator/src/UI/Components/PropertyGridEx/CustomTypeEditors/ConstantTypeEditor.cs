namespace Configurator.UI.Components.PropertyGridEx.CustomTypeEditors
{
    /// <summary>
    /// Types of a constant.
    /// </summary>
    public class ConstantTypeEditor : TypeDropDownEditor
    {
        protected override NodeType NodeType
        {
            get { return NodeType.Constant; }
        }
    }
}
