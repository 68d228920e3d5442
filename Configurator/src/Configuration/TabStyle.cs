/*
 * Tab appearance options with explicit values 1 and 2, so the default value 0 matches no member.
 */
using System.ComponentModel;

namespace Configurator.Configuration
{
    /// <summary>
    /// Внешний вид закладки
    /// </summary>
    public enum TabStyle
    {
        [Description("Prop_TabStyleTraditional")]
        Traditional = 1,
        [Description("Prop_TabStyleSwiping")]
        Swiping     = 2
    }
}
