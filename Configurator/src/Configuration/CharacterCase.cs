/*
 * Normal, upper or lower character case, each value tagged with a Description attribute string.
 */
using System.ComponentModel;

namespace Configurator.Configuration
{
    public enum CharacterCase
    {
        [Description("Prop_ChCNormal")]
        Normal,
        [Description("Prop_ChCUpper")]
        Upper,
        [Description("Prop_ChCLower")]
        Lower
    }
}
