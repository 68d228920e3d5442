using System.Windows.Forms;

namespace Configurator.Configuration.Components.DesignEditor
{
    /// <summary>
    /// The design surface: holds the controls of the form's elements, under the selection overlay.
    /// </summary>
    public class ControlContainer : Panel
    {
    }
}
