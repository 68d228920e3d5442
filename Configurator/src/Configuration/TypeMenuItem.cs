namespace Configurator.Configuration
{
    /// <summary>
    /// Тип элемента меню
    /// </summary>
    public enum TypeMenuItem
    {
        /// <summary>
        /// Menu entry is a plain item or a submenu.
        /// </summary>
        MenuItem,
        SubMenu
    }
}
