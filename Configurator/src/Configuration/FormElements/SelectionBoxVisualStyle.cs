/*
 * Display styles for a selection box: none, drop-down list, selection list, number selector and
 * date selector, each tagged with a Description string.
 */
using System.ComponentModel;

namespace Configurator.Configuration.FormElements
{
    /// <summary>
    /// Стиль отображения Поля выбора
    /// </summary>
    public enum SelectionBoxVisualStyle
    {
        /// <summary>
        /// None is the first member, so it holds value 0 and is the enum's default.
        /// </summary>
        [Description("Prop_SelectionBoxVisualStyleNone")]
        None,
        [Description("Prop_SelectionBoxVisualStyleDropDownList")]
        DropDownList,
        [Description("Prop_SelectionBoxVisualStyleSelectionList")]
        SelectionList,
        [Description("Prop_SelectionBoxVisualStyleNumberSelector")]
        NumberSelector,
        [Description("Prop_SelectionBoxVisualStyleDateSelector")]
        DateSelector
    }
}
