/*
 * Five display formats for negative numbers, First through Fifth, each tagged with its own
 * Description string.
 */
using System.ComponentModel;

namespace Configurator.Configuration
{
    public enum NegativeValueFormat
    {
        /// <summary>
        /// First has value 0, so it is the enum's default.
        /// </summary>
        [Description("Prop_FirstNegativeFormat")]
        First,
        [Description("Prop_SecondNegativeFormat")]
        Second,
        [Description("Prop_ThirdNegativeFormat")]
        Third,
        [Description("Prop_FourthNegativeFormat")]
        Fourth,
        [Description("Prop_FifthNegativeFormat")]
        Fifth
    }
}
