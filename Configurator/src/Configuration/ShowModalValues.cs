/*
 * Two display options with explicit values 0 and 2; no member has value 1.
 */
using System.ComponentModel;

namespace Configurator.Configuration
{
    public enum ShowModalValues
    {
        [Description("Prop_NoAutoShow")]
        NoShow = 0,
        [Description("Prop_AutoShow")]
        ShowNoModal = 2
    }
}
