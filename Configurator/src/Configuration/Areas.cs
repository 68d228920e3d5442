/*
 * Local, global or no area, each value tagged with a Description attribute string.
 */
using System.ComponentModel;

namespace Configurator.Configuration
{
    public enum Areas
    {
        [Description("Prop_LocalArea")]
        Local,
        [Description("Prop_GlobalArea")]
        Global,
        [Description("Prop_NoneArea")]
        NONE
    }
}
