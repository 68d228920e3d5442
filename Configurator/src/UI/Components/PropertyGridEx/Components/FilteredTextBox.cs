using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace Configurator.UI.Components.PropertyGridEx.Components
{
    /// <summary>
    /// TextBox that rejects any edit the Filter pattern does not match by restoring the last
    /// accepted text and selection. On focus loss or Enter it enforces Required, substitutes
    /// EmptyValue and runs ValueValidator. Errors appear in a tooltip that closes itself after five
    /// seconds.
    /// </summary>
    public class FilteredTextBox : TextBox
    {
        public static readonly DependencyProperty FilterProperty =
            DependencyProperty.Register("Filter", typeof(string), typeof(FilteredTextBox));

        public static readonly DependencyProperty ConverterProperty =
            DependencyProperty.Register("Converter", typeof(IValueConverter),
                                        typeof(FilteredTextBox));

        public static readonly DependencyProperty RequiredProperty =
            DependencyProperty.Register("Required", typeof(bool), typeof(FilteredTextBox));

        public static readonly DependencyProperty FilterMessageProperty =
            DependencyProperty.Register("FilterMessage", typeof(string), typeof(FilteredTextBox));

        public static readonly DependencyProperty ValueValidatorProperty =
            DependencyProperty.Register("ValueValidator", typeof(IValueValidator),
                                        typeof(FilteredTextBox));

        public static readonly DependencyProperty CurrentObjectProperty =
            DependencyProperty.Register("CurrentObject", typeof(object), typeof(FilteredTextBox));

        public static readonly DependencyProperty EmptyValueProperty =
            DependencyProperty.Register("EmptyValue", typeof(object), typeof(FilteredTextBox));
        /// <summary>
        /// Set while Text is being restored, because that assignment raises OnTextChanged again and
        /// must not be filtered or recorded.
        /// </summary>
        private bool m_Undo;
        /// <summary>
        /// Last text that passed the filter, used as the rollback point. It starts empty.
        /// </summary>
        private string m_LastText = "";
        private int m_SelectionStart;
        private int m_SelectionLength;
        private const string _requiredFieldEmpty = "FMsg_PropertyRequiresValue";
        private readonly DispatcherTimer _timer;
        internal bool _persistToolTip;

        public FilteredTextBox()
        {
            _timer = new DispatcherTimer {Interval = new TimeSpan(0, 0, 5)};
            _timer.Tick += _timer_Tick;
            ToolTip = new ToolTip {StaysOpen = true};
            ((ToolTip) ToolTip).ToolTipClosing += FilteredTextBox_ToolTipClosing;
            ((ToolTip) ToolTip).Background = new SolidColorBrush(Color.FromArgb(255, 255, 219, 223));
            // Add a handler for the Closed event, used to turn off the _timer when
            // the closed event is raised for any reason.
            ((ToolTip) ToolTip).Closed += FilteredTextBox_Closed;
            // Hover display is off, so the tooltip appears only when ShowErrorMessage opens it.
            ToolTipService.SetIsEnabled(this, false);
            TextBoxExtender.SetCommitOnEnter(this, true);
            TextBoxExtender.SetSelectAllOnFocus(this, true);
            TextBoxExtender.SetRollbackOnEscape(this, true);
        }

        void FilteredTextBox_Closed(object sender, RoutedEventArgs e)
        {
            // Stop the _timer for closing to prevent an exception being thrown
            // if the tooltip is closed by another method before the _timer is
            // complete.

            _timer.IsEnabled = false;
        }

        void FilteredTextBox_ToolTipClosing(object sender, ToolTipEventArgs e)
        {
            // Once the tip is closing, a persisted message no longer holds it open.
            _persistToolTip = false;
        }

        void _timer_Tick(object sender, EventArgs e)
        {
            if (ToolTip != null)
                ((ToolTip) ToolTip).IsOpen = false;
            // Stopping here makes the timer fire once per message.
            _timer.IsEnabled = false;
        }

        public string Filter
        {
            get { return (string) GetValue(FilterProperty); }
            set { SetValue(FilterProperty, value); }
        }

        public IValueConverter Converter
        {
            get { return (IValueConverter) GetValue(ConverterProperty); }
            set { SetValue(ConverterProperty, value); }
        }

        public bool Required
        {
            get { return (bool) GetValue(RequiredProperty); }
            set { SetValue(RequiredProperty, value); }
        }

        public string FilterMessage
        {
            get { return (string) GetValue(FilterMessageProperty); }
            set { SetValue(FilterMessageProperty, value); }
        }

        /// <summary>
        /// Gets or sets the value validator.
        /// </summary>
        /// <value>The value validator.</value>
        public IValueValidator ValueValidator
        {
            get { return (IValueValidator) GetValue(ValueValidatorProperty); }
            set { SetValue(ValueValidatorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the current object.
        /// </summary>
        /// <value>The current object.</value>
        public object CurrentObject
        {
            get { return GetValue(CurrentObjectProperty); }
            set { SetValue(CurrentObjectProperty, value); }
        }

        /// <summary>
        /// Gets or sets the empty value or text displayed when the Text is empty.
        /// </summary>
        /// <value>The empty value.</value>
        public object EmptyValue
        {
            get { return GetValue(EmptyValueProperty); }
            set { SetValue(EmptyValueProperty, value); }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);

            // If Filter is not empty, check whether the current text is a match for the 
            // regular expression.
            if (m_Undo == false && !String.IsNullOrEmpty(Filter))
            {
                // if not, undo the last change.
                if (this.IsFocused && Text != null && !String.IsNullOrEmpty(Text) &&
                    !Regex.IsMatch(Text, Filter, RegexOptions.IgnoreCase | RegexOptions.Singleline))
                {
                    // The nested OnTextChanged skips the whole block, so m_LastText keeps the good
                    // value.
                    m_Undo = true;
                    Text = m_LastText;
                    SelectionStart = m_SelectionStart;
                    SelectionLength = m_SelectionLength;
                    m_Undo = false;
                    ShowErrorMessage(FilterMessage);
                    return;
                }

                // A valid edit dismisses an error tip unless it was shown with persist.
                if (!_persistToolTip)
                    ((ToolTip) ToolTip).IsOpen = false;
                // Record the accepted state as the new rollback point, unless Required or the
                // validator would reject it.
                if (!(Required && string.IsNullOrEmpty(Text)) &&
                    (ValueValidator == null ||
                     ValueValidator.Validate(Text, CurrentObject).Category !=
                     ValueValidationResult.ValidationResultCategory.InvalidValue))
                {
                    m_LastText = Text;
                    m_SelectionStart = SelectionStart;
                    m_SelectionLength = SelectionLength;
                }
            }
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            // Validation runs before the base handler processes the focus change.
            OnDataSourceChanged();

            base.OnLostKeyboardFocus(e);
        }

        private void OnDataSourceChanged()
        {
            // Returns early, so EmptyValue and the validator are skipped when a required field is
            // left empty.
            if (Required && string.IsNullOrEmpty(Text))
            {
                // Restore last value
                RollBackTextChanges();
                ShowErrorMessage(Program.Language[_requiredFieldEmpty]);
                return;
            }

            // The substitute value is formatted through Converter when one is set, the same way
            // RollBackTextChanges formats text.
            if (string.IsNullOrEmpty(Text) && EmptyValue != null)
            {
                if (Converter != null)
                {
                    Text =
                        Convert.ToString(Converter.Convert(EmptyValue, typeof(string), null,
                                                           null));
                }
                else
                {
                    Text = Convert.ToString(EmptyValue);
                }
            }

            // Runs on the text after any EmptyValue substitution. InvalidValue reverts and
            // reports; PossibleMistakenValue keeps the text and only warns.
            if (ValueValidator != null)
            {
                var result = ValueValidator.Validate(Text, CurrentObject);
                if (result.Category == ValueValidationResult.ValidationResultCategory.InvalidValue)
                {
                    RollBackTextChanges();
                    ShowErrorMessage(result.Message);
                }

                if (result.Category == ValueValidationResult.ValidationResultCategory.PossibleMistakenValue)
                    ShowErrorMessage(result.Message);
            }
        }

        // Restore last value
        private void RollBackTextChanges()
        {
            // The last accepted text goes through Converter when one is set.
            string value;
            if (Converter != null)
                value = (string) Converter.Convert(m_LastText, typeof(string), null, null);
            else
                value = Convert.ToString(m_LastText);

            Text = value;
        }

        /// <summary>
        /// Shows the error message.
        /// </summary>
        /// <param name="messageStr">The message STR.</param>
        protected void ShowErrorMessage(string messageStr, bool persist = false)
        {
            // An empty message falls back to the generic invalid-value text.
            string message = !string.IsNullOrEmpty(messageStr) ? messageStr : Program.Language["FMsg_IvalidValue"];
            ((ToolTip) ToolTip).Content = message;
            ((ToolTip) ToolTip).Placement = System.Windows.Controls.Primitives.PlacementMode.Top;
            ((ToolTip) ToolTip).PlacementTarget = this;
            ((ToolTip) ToolTip).IsOpen = true;
            // Set the tool tip to close automatically
            _timer.IsEnabled = true;

            // Nasty, but neccessary.  We need to be able to persist the tooltip until the user
            // actually closes the window, but in both cases, pressing Enter or moving away from
            // the control, the data is still commited.  So to persist the tool-tip, I have to
            // override the behaviour.
            _persistToolTip = persist;
        }

        /// <summary>
        /// Any key ends a persisted tip. Boxes with no filter, Required flag or validator take no
        /// snapshot.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            _persistToolTip = false;
            //Storing Last Known Good Text BEFORE Processing                       
            if (string.IsNullOrEmpty(Filter) && Required == false && ValueValidator == null)
                return;
            if (e.Key == Key.Left || e.Key == Key.Right)
                return;
            // Enter validates before the snapshot, so any rollback it makes becomes the recorded
            // text.
            if (e.Key == Key.Return)
                OnDataSourceChanged();
            // The snapshot is taken before the key is processed, so a rejected change reverts to
            // the text as it was before this key.
            m_LastText = Text;
            m_SelectionStart = SelectionStart;
            m_SelectionLength = SelectionLength;
            base.OnKeyDown(e);
        }
    }
}
