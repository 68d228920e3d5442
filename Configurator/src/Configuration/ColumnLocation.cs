/*
 * Where an element is placed: in a new column, on the next row, or in the same column.
 */
using System.ComponentModel;

namespace Configurator.Configuration
{
    public enum ColumnLocation
    {
        [Description("Prop_NewColumn")]
        NewColumn,
        [Description("Prop_OnNextRow")]
        OnNextRow,
        [Description("Prop_SameColumn")]
        SameColumn
    }
}
