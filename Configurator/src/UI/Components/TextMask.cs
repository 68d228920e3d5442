/*
 * Attached property that stores a regular expression on a WPF TextBox and blocks any edit whose
 * result would not match it. Setting a non-empty mask subscribes handlers for typed text, for the
 * Space, Backspace and Delete keys, and for paste, and clears existing text that fails the mask;
 * setting it to null or empty unsubscribes them. Each handler builds the text as it would be after
 * the edit and marks the event handled when the regex rejects it.
 */
using System.Windows.Controls;
using System.Windows;
using System.Text.RegularExpressions;
using System.Windows.Input;
using System.Text;

namespace Configurator.UI.Components
{
    /// <summary>
    /// Provides a helper class that adds a 'Mask' attribute/dependency property to every WPF
    /// TextBox that lets you specify a regular expression mask for the content inside.
    /// </summary>
    public class TextMask
    {
        #region Dependency Properties
        /// <summary>
        /// The mask to be applied to a textbox in regex format.
        /// </summary>
        public static readonly DependencyProperty MaskProperty =
            DependencyProperty.RegisterAttached("Mask", typeof(string), typeof(TextMask), new FrameworkPropertyMetadata(null as string, MaskPropertyChangedCallback));
        #endregion

        public static string GetMask(DependencyObject obj)
        {
            return (string)obj.GetValue(MaskProperty);
        }

        public static void SetMask(DependencyObject obj, string value)
        {
            obj.SetValue(MaskProperty, value);
        }
        /// <summary>
        /// Whenever someone asks our object to apply a mask to any property
        /// </summary>
        private static void MaskPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is TextBox)
            {
                // A null or empty mask detaches the handlers; objects that are not TextBoxes are
                // ignored entirely.
                if (string.IsNullOrEmpty((string)e.NewValue))
                {
                    ((TextBox)d).PreviewTextInput -= TextBoxMask_PreviewTextInput;
                    ((TextBox)d).PreviewKeyDown -= TextBoxMask_PreviewKeyDown;
                    DataObject.RemovePastingHandler(d, TextBoxPastingEventHandler);
                }
                else
                {
                    ((TextBox)d).PreviewTextInput += TextBoxMask_PreviewTextInput;
                    ((TextBox)d).PreviewKeyDown += TextBoxMask_PreviewKeyDown;
                    DataObject.AddPastingHandler(d, TextBoxPastingEventHandler);

                    // Existing text that fails the new mask is cleared rather than kept.
                    if (!IsValidValue((string)e.NewValue, ((TextBox)d).Text))
                    {
                        ((TextBox)d).Text = string.Empty;
                    }

                }
            }
        }

        private static void TextBoxMask_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            string mask = TextMask.GetMask(textBox);
            int position;

            if (textBox != null)
            {
                string key = string.Empty;
                position = textBox.SelectionStart;
                int selLength = textBox.SelectionLength;
                // Only Space, Backspace and Delete are checked here; any other key returns early,
                // and typed characters are checked in PreviewTextInput instead.
                switch (e.Key)
                {
                    case Key.Space:
                        {
                            key = " ";
                            break;
                        }
                    // Backspace with no selection is treated as removing the one character before
                    // the caret: caret 3 with no selection becomes position 2, length 1, empty
                    // input.
                    case Key.Back:
                        {
                            if (selLength == 0 && position > 0)
                            {
                                position -= 1;
                                selLength = 1;
                            }
                            break;
                        }
                    case Key.Delete:
                        {
                            // Delete with no selection removes one character after the caret; at
                            // the end of the text there is nothing to remove.
                            if (selLength == 0 && position < textBox.Text.Length)
                                selLength += 1;
                            break;
                        }
                    default:
                        {
                            return;
                        }
                }

                // For deletes the input is empty, so the check tests the text with the range
                // removed; "12a" with Backspace at 3 tests "12".
                e.Handled = !ValidateTextOperation(mask, textBox.Text, position, selLength, key);
            }
        }

        private static void TextBoxMask_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            string mask = TextMask.GetMask(textBox);

            if (textBox != null)
            {
                // Typed text replaces the current selection, so the candidate is the text with the
                // selection swapped for e.Text.
                e.Handled = !ValidateTextOperation(mask, textBox.Text, textBox.SelectionStart, textBox.SelectionLength, e.Text);
            }
        }

        private static void TextBoxPastingEventHandler(object sender, DataObjectPastingEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            string mask = TextMask.GetMask(textBox);

            if (textBox != null)
            {
                // Clipboard data that is not a string gives null, which StringBuilder.Append adds
                // as nothing.
                string paste = e.DataObject.GetData(typeof(string)) as string;

                // The assignment inside the condition both records the result on the event and
                // cancels the paste command when the mask rejects it.
                if (e.Handled = !ValidateTextOperation(mask, textBox.Text, textBox.SelectionStart, textBox.SelectionLength, paste))
                {
                    e.CancelCommand();
                }
            }
        }

        private static bool ValidateTextOperation(string mask, string text, int selectionStart, int selectionLength, string input)
        {
            if (string.IsNullOrEmpty(mask))
                return true;

            StringBuilder sb = new StringBuilder();
            // With text "abcd", selection start 1, length 2 and input "X", the parts are "a", "X"
            // and "d", giving "aXd".
            sb.Append(text.Substring(0, selectionStart));
            sb.Append(input);
            sb.Append(text.Substring(selectionStart + selectionLength));

            return IsValidValue(mask, sb.ToString());
        }

        private static bool IsValidValue(string mask, string value)
        {
            // IsMatch succeeds when the pattern matches anywhere in the value, so only an anchored
            // mask such as ^\d*$ constrains the whole text; unescaped spaces in the mask are
            // ignored.
            return Regex.IsMatch(value, mask, RegexOptions.IgnorePatternWhitespace);
        }
    }
}
