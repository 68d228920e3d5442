namespace Configurator.Configuration.Components.DesignEditor
{
    /// <summary>
    /// Указывает, где находится точка
    /// относительно хэндла объекта слежения.
    /// </summary>
    public enum TrackerHit
    {
        /// <summary>
        /// Nothing is -1 so the eight handles and Middle keep values 0 to 8.
        /// </summary>
        Nothing     = -1,
        TopLeft     =  0,
        TopRight    =  1,
        BottomRight =  2,
        BottomLeft  =  3,
        Top         =  4,
        Right       =  5,
        Bottom      =  6,
        Left        =  7,
        Middle      =  8,
        No          =  9,
    }
}
