using System.Windows.Forms;

namespace Configurator.UI.Utils.GlobalCommands
{
    /// <summary>
    /// Вспомогательные методы связывания глобальных команд редактирования с элементами
    /// управления.
    /// </summary>
    internal static class GlobalCommandsBinding
    {
        /// <summary>
        /// Связать элемент управления с командой.
        /// </summary>
        /// <param name="command">Команда.</param>
        /// <param name="item">Элемент управления.</param>
        public static void Bind(this IGlobalCommand command, ToolStripItem item)
        {
            // The handlers hold references to both the command and the item, so the item stays
            // alive as long as the command does.
            item.Click += (s, e) => command.Execute();
            command.CanExecuteChanged += (s, e) => item.Enabled = command.CanExecute;
            // Sets the initial state, because CanExecuteChanged fires only on later changes.
            item.Enabled = command.CanExecute;
        }

        /// <summary>
        /// Связать элементы управления с командой.
        /// </summary>
        /// <param name="command">Команда.</param>
        /// <param name="items">Элементы управления.</param>
        public static void Bind(this IGlobalCommand command, params ToolStripItem[] items)
        {
            foreach (var item in items)
                Bind(command, item);
        }

        /// <summary>
        /// Связать элемент управления с команда только для установки значения его свойства Enabled.
        /// </summary>
        /// <param name="command">Команда.</param>
        /// <param name="item">Элемент управления.</param>
        public static void BindEnabled(this IGlobalCommand command, Control item)
        {
            // Only Enabled follows the command; clicks on the control are not bound to Execute.
            command.CanExecuteChanged += (s, e) => item.Enabled = command.CanExecute;
            item.Enabled = command.CanExecute;
        }
    }
}
