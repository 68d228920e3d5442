/*
 * Left or right alignment, each value tagged with a Description attribute string.
 */
using System.ComponentModel;

namespace Configurator.Configuration
{
    public enum AlignType
    {
        [Description("Prop_ATLeft")]
        Left,
        [Description("Prop_ATRight")]
        Right
    }
}
