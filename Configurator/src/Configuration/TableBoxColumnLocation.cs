/*
 * Placement choices for elements in a table box: a new column or a new row, each in a plain or a
 * scrolling form, or the same row.
 */
using System.ComponentModel;

namespace Configurator.Configuration
{
    /// <summary>
    /// Значение свойства колонка для элементов, расположенных в ТабличномОкне
    /// </summary>
    public enum TableBoxColumnLocation
    {
        [Description("Prop_NewColumn")]
        NewColumn,
        [Description("Prop_NewScrollingColumn")]
        NewScrollingColumn,
        /// <summary>
        /// NewRow uses the same Description string as ColumnLocation.OnNextRow.
        /// </summary>
        [Description("Prop_OnNextRow")]
        NewRow,
        [Description("Prop_OnNexScrollingRow")]
        NewScrollingRow,
        [Description("Prop_SameRow")]
        SameRow,
    }
}
