/*
 * Period choices Type, Year, Quarter, Month and NONE, each tagged with a Description string.
 */
using System.ComponentModel;

namespace Configurator.Configuration
{
    public enum Periods
    {
        [Description("Num_PeriodAllOFAKind")]
        Type,
        [Description("Num_PeriodYear")]
        Year,
        [Description("Num_PeriodQuarter")]
        Quarter,
        [Description("Num_PeriodMonth")]
        Month,
        /// <summary>
        /// NONE is declared last, so the default value 0 is Type, not NONE.
        /// </summary>
        [Description("Num_PeriodNone")]
        NONE
    }
}
