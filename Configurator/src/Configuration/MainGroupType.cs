namespace Configurator.Configuration
{
    /// <summary>
    /// Тип группы объектов
    /// </summary>
    public enum MainGroupType
    {
        /// <summary>
        /// Top-level object groups of a configuration.
        /// </summary>
        Constants, Catalogs, Documents, Numerators, Tables, Enumerations, GlobalModules
    }
}
