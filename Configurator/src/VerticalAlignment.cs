/*
 * Vertical alignment choices; Center is declared last, so Top holds value 0 and is the default.
 */
using System.ComponentModel;

namespace Configurator
{
    public enum VerticalAlignment
    {
        [Description("Prop_VerticalAlign_Top")]
        Top,
        [Description("Prop_VerticalAlign_Bottom")]
        Bottom,
        [Description("Prop_VerticalAlign_Center")]
        Center
    }
}
