namespace Configurator.Configuration.Components.DesignEditor
{
    /// <summary>
    /// Состояние кнопок прокрутки.
    /// </summary>
    public enum TabScrollerHit
    {
        /// <summary>
        /// Which tab scroll button is hit; None means neither.
        /// </summary>
        None  = 0,
        Left  = 1,
        Right = 2,
    }
}
