/*
 * Horizontal text alignment: left, center or right, each value tagged with a Description string.
 */
using System.ComponentModel;

namespace Configurator.Configuration
{
    public enum TextAlign
    {
        [Description("Prop_TALeft")]
        Left,
        [Description("Prop_TACenter")]
        Center,
        [Description("Prop_TARight")]
        Right
    }
}
