namespace Configurator.Configuration.Components.PrintFormEditor
{
    /// <summary>
    /// Which undo buffer SafeBuffer(object, SafeType) copies an object into.
    /// </summary>
    public enum SafeType
    {
        Cell,
        ColProp,
        RowProp,
        ColSect,
        RowSect
    }

    /// <summary>
    /// Direction of ReportDesigner.PerformScroll.
    /// </summary>
    public enum ScrollDirection
    {
        Up,
        Down,
        Left,
        Right
    }

    /// <summary>
    /// Result of ReportDesigner.FindInTable: found, nothing selected to search in, or no match.
    /// </summary>
    public enum SearchError
    {
        None,
        NoSel,
        NotFound
    }
}
