using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Configurator.Configuration.Design;
using Configurator.UI.Components.PropertyGridEx;
using Configurator.UI.Utils;
using Configurator.Utils;

namespace Configurator.UI.Forms
{
    /// <summary>
    /// Modal window that edits the [Property] properties of an object (Source) and, on a second
    /// tab, of another object shown with it (AlternativeSource, the design element of a form
    /// element). The values reach the objects when OK is pressed; OkPressing can then refuse
    /// them, which takes them back and keeps the window open.
    /// </summary>
    public partial class PropertiesForm : Form, ISupportsContextHelp
    {
        private readonly PropertyBag m_bag = new PropertyBag();
        private readonly PropertyBag m_alternativeBag = new PropertyBag();

        /// <summary>
        /// Raised on OK after the values are written to the objects; Cancel takes them back.
        /// </summary>
        public event EventHandler<OkPressingEventArgs> OkPressing;

        public PropertiesForm()
        {
            InitializeComponent();
            Text = Program.Language["PF_Caption"];
            tabPageSource.Text = Program.Language["PF_FormTab"];
            tabPageAlternative.Text = Program.Language["PF_DesignTab"];
            btnOk.Text = Program.Language["btnOk"];
            btnCancel.Text = Program.Language["btnCancel"];
            if (Settings.Current != null)
                propertyGridSource.PropertySort = propertyGridAlternative.PropertySort = Settings.Current.PropertySort;
            // Without an alternative source the grid is shown without tabs.
            tabControl.TabPages.Remove(tabPageAlternative);
            ShowWithoutTabs(true);
        }

        public object Source
        {
            get { return m_bag.Value; }
            set { ShowObject(m_bag, propertyGridSource, value); }
        }

        public object AlternativeSource
        {
            get { return m_alternativeBag.Value; }
            set
            {
                ShowObject(m_alternativeBag, propertyGridAlternative, value);
                if (value != null && !tabControl.TabPages.Contains(tabPageAlternative))
                    tabControl.TabPages.Add(tabPageAlternative);
                else if (value == null)
                    tabControl.TabPages.Remove(tabPageAlternative);
                ShowWithoutTabs(value == null);
            }
        }

        /// <summary>
        /// Whether the tab of Source, not that of AlternativeSource, is the one shown.
        /// </summary>
        public bool FormTabSelected
        {
            get { return tabControl.SelectedTab != tabPageAlternative; }
            set { tabControl.SelectedTab = value || AlternativeSource == null ? tabPageSource : tabPageAlternative; }
        }

        public void SetTitle(string title)
        {
            Text = title;
        }

        private static void ShowObject(PropertyBag bag, PropertyGridEx grid, object value)
        {
            bag.Properties.Clear();
            bag.GetObjectProperties(value);
            grid.SelectedObject = bag;
        }

        /// <summary>
        /// Puts the grid of Source straight on the form, or back on its tab.
        /// </summary>
        private void ShowWithoutTabs(bool withoutTabs)
        {
            tabControl.Visible = !withoutTabs;
            Control parent = withoutTabs ? (Control)this : tabPageSource;
            if (propertyGridSource.Parent == parent)
                return;
            propertyGridSource.Parent = parent;
            propertyGridSource.BringToFront();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            IDictionary<PropertySpec, object> previous = m_bag.ApplyValues();
            IDictionary<PropertySpec, object> previousAlternative = m_alternativeBag.ApplyValues();
            var args = new OkPressingEventArgs(m_bag, AlternativeSource == null ? null : m_alternativeBag);
            if (OkPressing != null)
                OkPressing(this, args);
            if (args.Cancel)
            {
                m_alternativeBag.RestoreValues(previousAlternative);
                m_bag.RestoreValues(previous);
                return;
            }
            DialogResult = DialogResult.OK;
        }

        private void propertyGrid_PropertySortChanged(object sender, EventArgs e)
        {
            if (Settings.Current != null)
                Settings.Current.PropertySort = ((PropertyGrid)sender).PropertySort;
        }

        private void PropertiesForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                MainForm.ShowHelp(this, this);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Help on the object shown; the grid gives the help on its selected property first.
        /// </summary>
        public HelpCommand GetCommand()
        {
            var help = (FormTabSelected ? Source : AlternativeSource) as ISupportsContextHelp;
            return help == null ? null : help.GetCommand();
        }
    }
}
