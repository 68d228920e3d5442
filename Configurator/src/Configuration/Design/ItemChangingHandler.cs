namespace Configurator.Configuration.Design
{
    /// <summary>
    /// Обработчик событий - до изменения на панели.
    /// </summary>
    public delegate void ItemChangingHandler(object sender, ItemChangingEventArgs e);
}
