using System.Collections.Generic;
using System.Windows.Forms;

namespace Configurator.UI.Utils
{
    /// <summary>
    /// Класс, описывающий команду контекстной справки.
    /// </summary>
    public class HelpCommand
    {
        #region Конструкторы

        /// <summary>
        /// Создает экземпляр класса.
        /// </summary>
        /// <param name="command">Команда.</param>
        /// <param name="parameter">
        /// Параметр, передаваемый в функцию окна справки.
        /// </param>
        public HelpCommand(HelpNavigator command, object parameter)
        {
            Command = command;
            Parameter = parameter;
        }

        #endregion

        #region Свойства

        /// <summary>
        /// Команда.
        /// </summary>
        public HelpNavigator Command { get; set; }

        /// <summary>
        /// Параметр, передаваемый в функцию окна справки.
        /// </summary>
        public object Parameter { get; set; }
        
        #endregion

        #region Методы

        /// <summary>
        /// Поиск команды.
        /// </summary>
        /// <param name="control">
        /// Элемент управления, по которому необходимо произвести поиск команды контекстной
        /// справки.
        /// </param>
        /// <returns>Найденная команда контекстной справки.</returns>
        public static HelpCommand FindCommand(Control control)
        {
            // Walks the chain of active controls from the given control down to the innermost
            // focused one, collecting every level that supports context help, so the list is
            // ordered from outermost to innermost.
            var helpControls = new List<ISupportsContextHelp>();
            // Only a ContainerControl has an ActiveControl, so the walk stops at the first control
            // that is not a container.
            for (Control c = control; c != null; c = (c is ContainerControl) ?
                ((ContainerControl)c).ActiveControl : null)
            {
                if (c is ISupportsContextHelp)
                    helpControls.Add((ISupportsContextHelp)c);
            }
            // An empty list yields null, meaning no help command was found anywhere in the chain.
            return FindCommand(helpControls);
        }

        /// <summary>
        /// Поиск команды.
        /// </summary>
        /// <param name="helpControls">
        /// Список элементов управления, поддерживающих контекстную справку.
        /// </param>
        /// <returns>
        /// Команда контекстной справки, найденная среди заданных элементов управления.
        /// </returns>
        static private HelpCommand FindCommand(List<ISupportsContextHelp> helpControls)
        {
            // Stays null when the list is empty or when every control returns null.
            HelpCommand command = null;
            // Просматриваем список вверх с конца.
            for (int i = helpControls.Count - 1; i >= 0; i--)
            {
                // Запрашиваем команду у текущего элемента управления в списке.
                command = helpControls[i].GetCommand();
                // Если команда не null, то выходим из цикла.
                if (command != null)
                    break;
            }
            return command;
        }

        /// <summary>
        /// Поиск команды.
        /// </summary>
        /// <param name="control">
        /// Элемент управления, по которому необходимо произвести поиск команды контекстной
        /// справки.
        /// </param>
        /// <returns>Найденная команда контекстной справки.</returns>
        public static HelpCommand FindCommand(System.Windows.Controls.Control control)
        {
            var helpControls = new List<ISupportsContextHelp>();
            // WPF has no ActiveControl, so each step goes down to the focused child found by
            // GetActiveControl until none is found.
            for (System.Windows.Controls.Control c = control; c != null; c = GetActiveControl(c))
            {
                if (c is ISupportsContextHelp)
                    helpControls.Add((ISupportsContextHelp)c);
            }
            return FindCommand(helpControls);
        }

        /// <summary>
        /// Returns the first direct visual child that is a focusable tab stop and currently has
        /// focus, or null; children that are not Controls are skipped, so a focused control nested
        /// under a panel is not reached.
        /// </summary>
        private static System.Windows.Controls.Control GetActiveControl(System.Windows.Controls.Control control)
        {
            for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(control); i++)
            {
                System.Windows.Controls.Control child = System.Windows.Media.VisualTreeHelper.GetChild(control, i)
                    as System.Windows.Controls.Control;
                if ((child != null) && child.IsTabStop && child.IsFocused)
                    return child;
            }
            return null;
        }

        /// <summary>
        /// Создать команду контекстной справки.
        /// </summary>
        /// <param name="key">Ключ страницы.</param>
        /// <returns>
        /// Команда контекстной справки, которая выполняет поиск разделу справки по ключу.
        /// </returns>
        public static HelpCommand CreateTopicCommand(string key)
        {
            // The Pages indexer is used directly, so an unknown key fails there instead of
            // producing a command with an empty parameter.
            return new HelpCommand(HelpNavigator.TopicId, Configurator.Utils.HelpStructure.Pages[key]);
        }

        #endregion
    }
}
