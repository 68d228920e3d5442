namespace Configurator.Configuration.Components.DesignEditor
{
    /// <summary>
    /// Тип таблицы
    /// </summary>
    public enum TableType
    {
        /// <summary>
        /// Element table versus grid table.
        /// </summary>
        ElementTable = 0,
        GridTable = 1
    }
}
