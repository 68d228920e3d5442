using System.ComponentModel;
using System.Drawing.Design;

namespace Configurator.UI.Components.PropertyGridEx.CustomTypeEditors
{
    /// <summary>
    /// A command bar's buttons are fixed and each is edited as an element of its own, so the
    /// collection has no editor window.
    /// </summary>
    public class CommandBarValueEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.None;
        }
    }
}
