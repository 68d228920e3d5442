/*
 * Internal picture sizing modes: auto size, proportional, stretch, real size and tile, each tagged
 * with a Description string.
 */
using System.ComponentModel;

namespace Configurator.Configuration
{
    internal enum PictureSize
    {
        [Description("Prop_SzAutoSize")]
        AutoSize,
        [Description("Prop_SzProportionally")]
        Proportionally,
        [Description("Prop_SzStretch")]
        Stretch,
        [Description("Prop_SzRealSize")]
        RealSize,
        [Description("Prop_SzTile")]
        Tile
    }
}
