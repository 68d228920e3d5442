using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Forms;
using Configurator.Configuration;
using Configurator.Configuration.Design;
using Configurator.Configuration.FormElements;
using Configurator.UI.Forms;
using Configurator.Utils;
using Application = System.Windows.Forms.Application;
using MessageBoxButton = System.Windows.MessageBoxButton;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using WFMessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using WFMessageBoxIcon = System.Windows.Forms.MessageBoxIcon;

namespace Configurator.UI.Utils
{
    /// <summary>
    /// Менеджер окон.
    /// </summary>
    public static class WindowManager
    {
        #region Вложенные типы

        /// <summary>
        /// Тип дополнительного элемента информационного окна.
        /// </summary>
        public enum AdditionalInfoElementType
        {
            /// <summary>
            /// Нет дополнительного элемента.
            /// </summary>
            None,

            /// <summary>
            /// Журнал событий.
            /// </summary>
            Log,

            /// <summary>
            /// Настройки Android.
            /// </summary>
            SettingsAndroid
        }

        #endregion

        #region Константы

        /// <summary>
        /// Default title of the properties window: identifier followed by the type name in angle
        /// brackets, for example "Button1: &lt;Button&gt;".
        /// </summary>
        private const string _elementPropertiesCaptionFormat = "{0}: <{1}>";

        #endregion
        #region Методы

        /// <summary>
        /// Редактирование настроек элемента конфигурации с показом всплывающего окна с элементами 
        /// конфигурации.
        /// </summary>
        /// <param name="group">
        /// Группа элементов конфигурации, к которой относится указанный элемент.
        /// </param>
        /// <param name="node">Элемент конфигурации.</param>
        /// <param name="reservedIdentificators">Зарезервированные идентификаторы.</param>
        /// <returns>
        /// <c>true</c>, если произведен подтвержденный вход в окно; в противном случае —
        /// <c>false</c>.
        /// </returns>
        public static bool EditElementProperties(INode group, INode node,
            IList<string> reservedIdentificators = null)
        {
            var input = new PropertiesForm
            {
                Source = node,
                // Устанавливаем группу в качестве тега, чтобы использовать ее при валидации в окне
                // свойств элемента!
                Tag = group
            };

            // Runs when the user confirms the dialog; setting e.Cancel keeps the window open and
            // the changes unapplied.
            input.OkPressing += delegate(object sender, OkPressingEventArgs e)
            {
                var requisite = node as Requisite;
                var elementHead = node.Parent as ElementHead;
                // Confirmation is asked only when a requisite under an element head goes from
                // filter-enabled to filter-disabled, comparing the current value with the one
                // being submitted.
                if ((requisite != null) && (elementHead != null) && requisite.EnabledFilter &&
                    !(bool)e.Properties.GetPropertyValue("EnabledFilter"))
                {
                    // При отключении использования реквизита в фильтре запрашивается
                    // подтверждение удаления индексов, использующих этот реквизит.
                    if (!ShowConfirmationMessage(
                        Program.Language["MsgDeleteIndexesUsingRequisite"]))
                    {
                        e.Cancel = true;
                        return;
                    }
                }

                if (group != null)
                {
                    int index = -1;
                    INode parent = null;
                    // Элемент конфигурации может находиться еще нигде, если проводится создание
                    // элемента, поэтому необходимо проверить, где он содержится.
                    var description = NodeUtilities.GetNodes(group);
                    // A node being created is not yet in the group, so it is neither removed nor
                    // put back.
                    if (description.Contains(node))
                    {
                        parent = node.Parent;
                        index = parent.Nodes.IndexOf(node);
                        // The node is taken out before the uniqueness check so that it is not
                        // compared with itself.
                        parent.Nodes.Remove(node);
                    }
                    // Runs even when the dialog is already being cancelled, so that the node is
                    // always restored afterwards.
                    bool canAdd = UniqueHelper.CanAddNode(group, node, e.Properties, false,
                        reservedIdentificators);
                    if (!canAdd)
                        e.Cancel = true;
                    // Puts the node back at its old position, whatever the result of the check, so
                    // that the tree is unchanged by validation.
                    if (index != -1)
                        parent.Nodes.Insert(index, node);
                }
            };

            return input.ShowDialog() == DialogResult.OK;
        }

        /// <summary>
        /// Редактирование свойств произвольного элемента формы.
        /// </summary>
        /// <param name="form">Конфигурация форм.</param>
        /// <param name="element">Элемент формы.</param>
        /// <param name="propertiesFormCaption">
        /// Заголовок окна свойств, являющийся дополнительным.
        /// </param>
        public static bool EditElementProperties(ConfigurationForm form, FormElement element,
            string propertiesFormCaption = null)
        {
            var input = new PropertiesForm
            {
                Source = element,
                Tag = form.Elements
            };

            var caption = propertiesFormCaption;
            if (string.IsNullOrEmpty(caption))
            {
                caption = string.Format(_elementPropertiesCaptionFormat, element.Id, element.TypeName);
            }

            input.SetTitle(caption);
            // Assumes the active MDI child is a design editor; any other child makes the cast
            // yield null and the call throw.
            input.AlternativeSource =
                (MainForm.Current.ActiveMdiChild as DesignEditorForm)
                    .SelectedDesign.Document.Find(element.Id, null);

            input.OkPressing += delegate(object sender, OkPressingEventArgs e)
            {
                if (!UniqueHelper.CanAddFormElement(form, element, (string)e.Properties.GetPropertyValue("Id")))
                {
                    e.Cancel = true;
                }
            };

            input.FormTabSelected = true; // Сделать по умолчанию активной вкладку формы
            return input.ShowDialog() == DialogResult.OK;
        }

        /// <summary>
        /// Редактирование свойств всплывающего меню.
        /// </summary>
        /// <param name="form">Конфигурация форм.</param>
        /// <param name="element">Всплывающее меню.</param>
        /// <param name="propertiesFormCaption">
        /// Заголовок окна свойств, являющийся дополнительным.
        /// </param>
        /// <param name="associatedFormMenu">
        /// Связанное меню формы, если редактирование выполняется для уже созданного элемента.
        /// В противном случае необходимо указать значение <c>null</c>.
        /// </param>
        public static bool EditElementProperties(ConfigurationForm form, PopupMenu element,
            string propertiesFormCaption = null, FormMenu associatedFormMenu = null)
        {
            var input = new PropertiesForm
            {
                Source = element,
                Tag = form.Elements
            };

            var caption = propertiesFormCaption;
            if (string.IsNullOrEmpty(caption))
                caption = string.Format(_elementPropertiesCaptionFormat, element.Id, element.TypeName);

            input.SetTitle(caption);

            input.OkPressing += delegate(object sender, OkPressingEventArgs e)
            {
                // The associated form menu is passed so that an existing menu can keep its own
                // identifier; it is null for a menu being created.
                if (!UniqueHelper.CanAddFormMenu(form, element, associatedFormMenu,
                    (string)e.Properties.GetPropertyValue("Id")))
                {
                    e.Cancel = true;
                }
            };

            input.FormTabSelected = true; // Сделать по умолчанию активной вкладку формы
            return input.ShowDialog() == DialogResult.OK;
        }
        
        /// <summary>
        /// Редактирование свойств элемента дизайна.
        /// </summary>
        /// <param name="form">Конфигурация форм.</param>
        /// <param name="element">Элемент дизайна.</param>
        /// <param name="propertiesFormCaption">
        /// Заголовок окна свойств, являющийся дополнительным.
        /// </param>
        public static bool EditElementProperties(ConfigurationForm form, DesignElement element,
            string propertiesFormCaption = null)
        {
            var input = new PropertiesForm();
            // The properties window edits the form element that has the same identifier as the
            // design element; the design element itself is only the alternative source.
            var formElement = form.Elements.FirstOrDefault(fe => fe.Id == element.Id);
            input.Source = formElement;
            input.Tag = form.Elements;

            var caption = propertiesFormCaption;
            if (string.IsNullOrEmpty(caption))
            {
                caption = string.Format(_elementPropertiesCaptionFormat, element.Id, element.TypeName);
            }

            input.SetTitle(caption);
            input.AlternativeSource = element;

            input.OkPressing += delegate(object sender, OkPressingEventArgs e)
            {
                // formElement may be null when no form element has this identifier; the result
                // then depends on CanAddFormElement.
                if (!UniqueHelper.CanAddFormElement(form, formElement, (string)e.Properties.GetPropertyValue("Id")))
                {
                    e.Cancel = true;
                }
            };

            // Unlike the other overloads, the design tab, not the form tab, is shown first.
            input.FormTabSelected = false;
            return input.ShowDialog() == DialogResult.OK;
        }

        /// <summary>
        /// Wraps the hyperlink in a TextBlock because a Hyperlink is an inline and cannot be shown
        /// on its own.
        /// </summary>
        private static UIElement GetHyperlinkElement(string text, Action clickAction)
        {
            var hyperlink = new Hyperlink(new Run(text));
            hyperlink.Click += (s, e) => clickAction.Invoke();

            return new TextBlock { Inlines = { hyperlink } };
        }

        private static UIElement GetAdditionalInfoElement(AdditionalInfoElementType elementType)
        {
            switch (elementType)
            {
                case AdditionalInfoElementType.Log:
                    // No link is offered when the log file does not exist, so the message box is
                    // shown without an extra element.
                    if (!System.IO.File.Exists(Log.LogPrimaryFilePath)) return null;
                    return GetHyperlinkElement(Program.Language["SpecialInformationInLog"],
                        () => Process.Start(Log.LogPrimaryFilePath));
                case AdditionalInfoElementType.SettingsAndroid:
                    return GetHyperlinkElement(Program.Language["OpenSettingsWindow"],
                        () =>
                        {
                            var settings = new SettingsForm();
                            settings.ActivateTab(SettingsForm.Tab.Android);
                            settings.ShowDialog();
                        });
                default:
                    return null;
            }
        }

        /// <summary>
        /// Показать информационное окно подтверждения с кнопками «Да», «Нет» и «Отмена».
        /// </summary>
        /// <param name="message">Отображаемое сообщение.</param>
        /// <param name="additionalInfo">
        /// Дополнительный элемент информации, который можно показать в информационном окне.
        /// </param>
        /// <returns>
        /// <c>true</c>, если пользователь подтвердил какое-либо действие, в противном случае —
        /// <c>false</c>.
        /// </returns>
        public static bool ShowConfirmationMessage(string message,
            AdditionalInfoElementType additionalInfo = AdditionalInfoElementType.None)
        {
            // Captured by the lambda, so it holds the answer after the synchronous Invoke returns.
            bool res = false;
            Action action = () =>
            {
                // Only "Yes" counts as confirmation; "No", "Cancel" and closing the window all
                // give false.
                res = MessageBoxEx.Show(message, Program.Language["CaptionConfirmation"],
                    MessageBoxButton.YesNoCancel, WFMessageBoxIcon.Question,
                    GetAdditionalInfoElement(additionalInfo), MessageBoxButtonUAC.None)
                        == DialogResult.Yes;
            };

            // The message box must be created on the main form's UI thread; Invoke blocks until
            // the user closes it.
            if (MainForm.Current.InvokeRequired)
                MainForm.Current.Invoke(action);
            else
                action();

            return res;
        }

        /// <summary>
        /// Показать информационное окно с сообщением об ошибке.
        /// </summary>
        /// <param name="message">Отображаемое сообщение.</param>
        /// <param name="additionalInfo">
        /// Дополнительный элемент информации, который можно показать в информационном окне.
        /// </param>
        public static void ShowErrorMessage(string message,
            AdditionalInfoElementType additionalInfo = AdditionalInfoElementType.None)
        {
            Action action = () => MessageBoxEx.Show(message,
                Program.Language["CaptionError"], MessageBoxButton.OK, WFMessageBoxIcon.Hand,
                GetAdditionalInfoElement(additionalInfo), MessageBoxButtonUAC.None);

            if (MainForm.Current.InvokeRequired)
                MainForm.Current.Invoke(action);
            else
                action();
        }

        /// <summary>
        /// Показать информационное окно с информационным сообщением.
        /// </summary>
        /// <param name="message">Отображаемое сообщение.</param>
        /// <param name="additionalInfo">
        /// Дополнительный элемент информации, который можно показать в информационном окне.
        /// </param>
        public static void ShowInformationMessage(string message,
            AdditionalInfoElementType additionalInfo = AdditionalInfoElementType.None)
        {
            Action action = () => MessageBoxEx.Show(message, Program.Language["CaptionInfo"],
                MessageBoxButton.OK, WFMessageBoxIcon.Asterisk,
                GetAdditionalInfoElement(additionalInfo), MessageBoxButtonUAC.None);

            if (MainForm.Current.InvokeRequired)
                MainForm.Current.Invoke(action);
            else
                action();
        }

        /// <summary>
        /// Инициализация всех дизайнов в дизайн-редакторах.
        /// </summary>
        public static void InitDesignsInDesignEditors()
        {
            // The open forms are copied into an array first, because initializing designs may open
            // or close forms and change the collection while it is iterated.
            var forms = Application.OpenForms.Cast<Form>().ToArray();
            foreach (var form in forms)
            {
                if (form is DesignEditorForm)
                    ((DesignEditorForm)form).InitDesigns();
            }
        }

        /// <summary>
        /// Инициализация привязки элементов к их описаниям во всех дизайнах в дизайн-редакторах.
        /// </summary>
        public static void InitFormElementsInDesignEditors()
        {
            foreach (Form form in Application.OpenForms)
            {
                if (form is DesignEditorForm)
                    ((DesignEditorForm)form).InitFormElements();
            }
        }

        #endregion
    }
}
