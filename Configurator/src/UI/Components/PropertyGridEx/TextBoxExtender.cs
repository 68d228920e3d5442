/*
 * Three attached bool properties, each false by default, switch behaviours of a TextBox on and
 * off: setting one runs its change callback, which hooks or unhooks static handlers on that box's
 * events. The handlers keep no state of their own and act only on the sender and on the binding
 * expression of its Text property, so Enter and Escape do nothing on a box whose Text is not
 * bound. Set on anything but a TextBox, a property is stored but has no effect.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Configurator.UI.Components.PropertyGridEx
{
    /// <summary>
    /// Attached behaviours of a WPF TextBox: Enter writes its text to the bound source, Escape
    /// takes the source's value back, and focusing selects all the text.
    /// </summary>
    public static class TextBoxExtender
    {
        /// <summary>
        /// The change callback in the metadata is what wires the key handler, so with the default
        /// false no handler is attached until the property is set to true.
        /// </summary>
        public static readonly DependencyProperty CommitOnEnterProperty =
            DependencyProperty.RegisterAttached("CommitOnEnter", typeof(bool), typeof(TextBoxExtender),
                new PropertyMetadata(false, OnCommitOnEnterChanged));

        public static readonly DependencyProperty RollbackOnEscapeProperty =
            DependencyProperty.RegisterAttached("RollbackOnEscape", typeof(bool), typeof(TextBoxExtender),
                new PropertyMetadata(false, OnRollbackOnEscapeChanged));

        public static readonly DependencyProperty SelectAllOnFocusProperty =
            DependencyProperty.RegisterAttached("SelectAllOnFocus", typeof(bool), typeof(TextBoxExtender),
                new PropertyMetadata(false, OnSelectAllOnFocusChanged));

        /// <summary>
        /// WPF and XAML find an attached property through a static Get/Set pair named after it; the
        /// other two pairs follow the same pattern.
        /// </summary>
        public static bool GetCommitOnEnter(DependencyObject d)
        {
            return (bool)d.GetValue(CommitOnEnterProperty);
        }

        public static void SetCommitOnEnter(DependencyObject d, bool value)
        {
            d.SetValue(CommitOnEnterProperty, value);
        }

        public static bool GetRollbackOnEscape(DependencyObject d)
        {
            return (bool)d.GetValue(RollbackOnEscapeProperty);
        }

        public static void SetRollbackOnEscape(DependencyObject d, bool value)
        {
            d.SetValue(RollbackOnEscapeProperty, value);
        }

        public static bool GetSelectAllOnFocus(DependencyObject d)
        {
            return (bool)d.GetValue(SelectAllOnFocusProperty);
        }

        public static void SetSelectAllOnFocus(DependencyObject d, bool value)
        {
            d.SetValue(SelectAllOnFocusProperty, value);
        }

        private static void OnCommitOnEnterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var textBox = d as TextBox;
            if (textBox == null)
                return;
            // Removing before adding keeps at most one subscription, so setting true twice does
            // not make Enter update the source twice; removing a handler that was never added does
            // nothing.
            textBox.KeyDown -= CommitOnEnter;
            if ((bool)e.NewValue)
                textBox.KeyDown += CommitOnEnter;
        }

        private static void OnRollbackOnEscapeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var textBox = d as TextBox;
            if (textBox == null)
                return;
            textBox.KeyDown -= RollbackOnEscape;
            if ((bool)e.NewValue)
                textBox.KeyDown += RollbackOnEscape;
        }

        private static void OnSelectAllOnFocusChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var textBox = d as TextBox;
            if (textBox == null)
                return;
            // Both handlers are removed and added together, so the focus and click behaviours are
            // switched as one.
            textBox.GotKeyboardFocus -= SelectAll;
            textBox.PreviewMouseLeftButtonDown -= FocusOnClick;
            if ((bool)e.NewValue)
            {
                textBox.GotKeyboardFocus += SelectAll;
                textBox.PreviewMouseLeftButtonDown += FocusOnClick;
            }
        }

        private static void CommitOnEnter(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Enter)
                return;
            // UpdateSource writes the current text to the source at once, even when the binding
            // would otherwise wait for focus to leave the box; the key is not marked handled, so
            // Enter still reaches other handlers.
            BindingExpression binding = ((TextBox)sender).GetBindingExpression(TextBox.TextProperty);
            if (binding != null)
                binding.UpdateSource();
        }

        private static void RollbackOnEscape(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Escape)
                return;
            // UpdateTarget reads the source value back into Text and drops typed text not yet
            // written to the source; text already pushed by Enter stays.
            BindingExpression binding = ((TextBox)sender).GetBindingExpression(TextBox.TextProperty);
            if (binding != null)
                binding.UpdateTarget();
        }

        private static void SelectAll(object sender, KeyboardFocusChangedEventArgs e)
        {
            ((TextBox)sender).SelectAll();
        }

        /// <summary>
        /// A click on an unfocused box focuses it without placing the caret, so all the text
        /// stays selected.
        /// </summary>
        private static void FocusOnClick(object sender, MouseButtonEventArgs e)
        {
            var textBox = (TextBox)sender;
            // Once the box has focus the click passes through, so the user can place the caret or
            // select with the mouse.
            if (textBox.IsKeyboardFocusWithin)
                return;
            textBox.Focus();
            // Marking the event handled stops the TextBox's own mouse-down handling, which would
            // place the caret and undo the selection SelectAll made when Focus raised
            // GotKeyboardFocus.
            e.Handled = true;
        }
    }
}
