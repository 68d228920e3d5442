using System.Windows;
using System.Windows.Controls;

namespace Configurator.UI.Components
{
    /// <summary>
    /// Interaction logic for EditableComboBox.xaml
    /// </summary>
    public partial class EditableComboBox : ComboBox
    {
        public EditableComboBox()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// If you registered for the TextChanged event with the TextBox, you would trigger it here, but you can just pass it through to our own event
        /// </summary>
        public event TextChangedEventHandler InnerTextBoxTextChanged;
        /// <summary>
        /// Passes the template text box's TextChanged on to subscribers of InnerTextBoxTextChanged.
        /// </summary>
        private void InnerTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (InnerTextBoxTextChanged != null)
            {
                InnerTextBoxTextChanged(sender, e);
            }
        }

        protected TextBox InnerTextBox
        {
            get
            {
                // This is null until the template is applied or when a template has no editable
                // text box.
                return GetTemplateChild("PART_EditableTextBox") as TextBox;
            }
        }

        public void SelectAll()
        {
            if (InnerTextBox != null)
            {
                InnerTextBox.SelectAll();
            }
        }

        public string SelectedText
        {
            get
            {
                if (InnerTextBox == null)
                    return null;

                return InnerTextBox.SelectedText;
            }
            set
            {
                if (InnerTextBox != null)
                {
                    InnerTextBox.SelectedText = value;
                }
            }
        }

        private void ComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            if (InnerTextBox != null)
            {
                // Hooked on Loaded because the template part does not exist before then; any
                // earlier subscription is removed first.
                InnerTextBox.TextChanged -= InnerTextBox_TextChanged;
                InnerTextBox.TextChanged += InnerTextBox_TextChanged;

                if (InnerTextBoxTextChanged != null)
                {
                    // Initial notification with null event args, so subscribers must not
                    // dereference e.
                    InnerTextBoxTextChanged(this, null);
                }
            }
        }
    }
}
