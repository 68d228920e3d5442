namespace Configurator.Configuration.Design
{
    /// <summary>
    /// Обработчик событий изменения свойства Value списка
    /// </summary>
    public delegate void ItemChangedHandler(object sender, ItemChangedEventArgs e);
}
