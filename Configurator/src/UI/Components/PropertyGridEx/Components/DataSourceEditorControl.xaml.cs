/*
 * Lists INode data sources under a leading "(none)" entry and exposes the selected node as Value.
 * Clicking an item closes the drop-down through the IWindowsFormsEditorService held in Tag, so Tag
 * must be set before the user clicks.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Design;
using System.Windows.Input;
using Compilation;
using Configurator.Configuration;

namespace Configurator.UI.Components.PropertyGridEx.Components
{
    /// <summary>
    /// Interaction logic for DataSourceEditorControl.xaml
    /// </summary>
    public partial class DataSourceEditorControl : UserControl
    {
        public DataSourceEditorControl() {
            InitializeComponent();
        }

        public void SetDataSources(IEnumerable<INode> values) {
            // The anonymous "(none)" object at index 0 is not an INode, so selecting it makes
            // Value return null.
            lbValues.ItemsSource = (new[] {new { Name = "(none)" }}).Concat(values.Cast<object>());
        }

        public INode Value
        {
            get { return lbValues.SelectedItem as INode; }
            set
            {
                // A null value selects the "(none)" entry at index 0.
                if (value != null)
                    lbValues.SelectedItem = value;
                else lbValues.SelectedIndex = 0;
            }
        }

        void Item_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            // Close the drop down.
            ((IWindowsFormsEditorService) Tag).CloseDropDown();
        }
    }
}
