/*
 * Sizing modes numbered explicitly from 0 to 3, running from Sizable to TabControl.
 */
namespace Configurator.Configuration.Components.DesignEditor
{
    /// <summary>
    /// Режим размера
    /// </summary>
    public enum SizeMode
    {
        Sizable = 0,
        Fixed = 1,
        SizableControlContainer = 2,
        TabControl = 3
    }
}
