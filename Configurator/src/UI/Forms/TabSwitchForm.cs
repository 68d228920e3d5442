using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Configurator.UI.Forms
{
	/// <summary>
	/// The Ctrl+Tab switcher: lists the open tabs, most recently used first, and moves the
	/// selection to the next one on each Ctrl+Tab.
	/// </summary>
	public class TabSwitchForm : Form
	{
		private readonly ListBox m_ListTabs = new ListBox();
		private readonly List<TabPage> m_Tabs = new List<TabPage>();

		/// <summary>
		/// Raised when a tab is clicked in the list.
		/// </summary>
		public event EventHandler ElementClicked;

		public TabSwitchForm()
		{
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			ControlBox = false;
			Size = new Size(300, 200);
			m_ListTabs.Dock = DockStyle.Fill;
			m_ListTabs.IntegralHeight = false;
			m_ListTabs.MouseClick += ListTabs_MouseClick;
			Controls.Add(m_ListTabs);
		}

		/// <summary>
		/// Gets the tab selected in the list.
		/// </summary>
		public TabPage SelectedTab
		{
			get { return m_ListTabs.SelectedIndex >= 0 ? m_Tabs[m_ListTabs.SelectedIndex] : null; }
		}

		/// <summary>
		/// Fills the list with the tabs in the given order and selects the first one.
		/// </summary>
		public void SetTabs(List<TabPage> tabs)
		{
			m_Tabs.Clear();
			m_Tabs.AddRange(tabs);
			m_ListTabs.Items.Clear();
			foreach (TabPage tab in tabs)
				m_ListTabs.Items.Add(tab.Text);
			m_ListTabs.SelectedIndex = m_Tabs.Count > 0 ? 0 : -1;
		}

		/// <summary>
		/// Selects the next tab, going back to the first after the last.
		/// </summary>
		public void NextTab()
		{
			if (m_Tabs.Count > 0)
				m_ListTabs.SelectedIndex = (m_ListTabs.SelectedIndex + 1) % m_Tabs.Count;
		}

		private void ListTabs_MouseClick(object sender, MouseEventArgs e)
		{
			int index = m_ListTabs.IndexFromPoint(e.Location);
			if (index < 0)
				return;
			m_ListTabs.SelectedIndex = index;
			if (ElementClicked != null)
				ElementClicked(this, EventArgs.Empty);
		}
	}
}
