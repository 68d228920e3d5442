namespace Configurator.Configuration
{
    /// <summary>
    /// Тип изменения в коллекции
    /// </summary>
    public enum ChangeType
    {
        /// <summary>
        /// Kind of change to a collection: an item added or removed.
        /// </summary>
        Add,
        Remove
    }
}
