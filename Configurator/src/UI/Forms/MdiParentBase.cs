/*
 * Base MDI container form that shows one tab per MDI child and keeps the tabs and the active child
 * in step in both directions. A most-recently-used list of pages drives a pop-up switcher: an
 * application-wide message filter raises NextTab to open and advance it and TabSwitchEnd to commit
 * the choice. Tabs can be reordered by dragging with the left button, closed with the middle
 * button, and picked from menus built on each click. Children must be added through
 * AddMdiChildForm, which creates the page, links it to the form through Tag and TabPage, and
 * subscribes the close and activation handlers that later remove or select that page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Configurator.UI.Utils;


namespace Configurator.UI.Forms
{
	public partial class MdiParentBase : Form
	{
		private const int GWL_EXSTYLE = -20;
		private const int WS_EX_CLIENTEDGE = 0x200;
		private const int SWP_FRAMECHANGED = 0x0020;
		private const int SWP_NOSIZE = 0x0001;
		private const int SWP_NOMOVE = 0x0002;
		private const int SWP_NOZORDER = 0x0004;
		private MdiClientNativeWindow m_mdiClientNativeWindow;
		/// <summary>
		/// Most-recently-used page order; index 0 is the current page. New pages go to the front,
		/// and selected pages move to the front.
		/// </summary>
		private readonly List<TabPage> m_TabSwitchOrder = new List<TabPage>();
		private readonly TabSwitchMessageFilter m_TabSwitchMessageFilter = new TabSwitchMessageFilter();
		private readonly TabSwitchForm m_TabSwitchForm = new TabSwitchForm();
		private readonly MdiClient m_MdiClient;
		/// <summary>
		/// Set in mdiTabControl_Selected when a left press has just selected a tab, and cleared on
		/// the next left release, so the click that selects a tab does not also open the selection
		/// menu.
		/// </summary>
		private bool m_IsTabJustSelectedByClick;
		/// <summary>
		/// Page under the last left press, used as the drag source until the button is released.
		/// </summary>
		private TabPage _relocatableTab;
		private bool _tabsReordered;
		private ContextMenuStrip m_TabSwitchMenu = new ContextMenuStrip();

		public MdiParentBase()
		{
			InitializeComponent();
			SetLanguage();

			// Finds the MdiClient that IsMdiContainer created, for use by ShowMdiClientBorder.
			foreach (Control child in Controls)
			{
				if (child is MdiClient)
				{
					m_MdiClient = (MdiClient)child;
					break;
				}
			}

			m_TabSwitchMessageFilter.NextTab += tabSwitchFilter_NextTab;
			m_TabSwitchMessageFilter.TabSwitchEnd += tabSwitchFilter_TabSwitchEnd;
			Application.AddMessageFilter(m_TabSwitchMessageFilter);
			m_TabSwitchForm.Deactivate += m_TabSwitchForm_Deactivate;
			m_TabSwitchForm.ElementClicked += m_TabSwitchForm_ElementClicked;
		}


		private void SetLanguage()
		{
			// Skips the language lookup in the designer, where Program.Language is not used.
			if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
			{
				miClose.Text = Program.Language["MainForm_Close"];
				miCloseAll.Text = Program.Language["MainForm_CloseAll"];
				miCloseAllButThis.Text = Program.Language["MainForm_CloseAllButThis"];
			}
		}

		private void ProcessTabSwitchEnd()
		{
			if (m_TabSwitchForm.Visible)
			{
				m_TabSwitchForm.Hide();
				// With fewer than two pages there is no choice to commit, so the switcher is only
				// hidden.
				if (m_TabSwitchOrder.Count < 2)
					return;
				mdiTabControl.SelectedTab = m_TabSwitchForm.SelectedTab;
				// Move selected page in front of list.
				m_TabSwitchOrder.Remove(mdiTabControl.SelectedTab);
				m_TabSwitchOrder.Insert(0, mdiTabControl.SelectedTab);
			}
		}

		private void m_TabSwitchForm_ElementClicked(object sender, EventArgs e)
		{
			ProcessTabSwitchEnd();
		}

		/// <summary>
		/// Losing focus hides the switcher without committing a selection and gives focus back to
		/// this form.
		/// </summary>
		private void m_TabSwitchForm_Deactivate(object sender, EventArgs e)
		{
			((Form)sender).Hide();
			Activate();
		}

		private void tabSwitchFilter_TabSwitchEnd(object sender, EventArgs e)
		{
			ProcessTabSwitchEnd();
		}

		private void tabSwitchFilter_NextTab(object sender, EventArgs e)
		{
			if (m_TabSwitchOrder.Count < 2)
				return;
			// The first NextTab fills the switcher from the MRU list and centres it over this
			// form; e.g. X 100, width 800 and a 200-wide switcher give X 400. Each NextTab then
			// advances the switcher's selection.
			if (!m_TabSwitchForm.Visible)
			{
				m_TabSwitchForm.SetTabs(m_TabSwitchOrder);
				m_TabSwitchForm.Location =
					new Point(Location.X + Width / 2 - m_TabSwitchForm.Width / 2,
								  Location.Y + Height / 2 - m_TabSwitchForm.Height / 2);
				m_TabSwitchForm.Show(this);
			}
			m_TabSwitchForm.NextTab();
		}

		private void ShowMdiClientBorder(bool bShow)
		{
			if (m_MdiClient != null)
			{
				int exStyle = Win32.GetWindowLong(m_MdiClient.Handle, GWL_EXSTYLE);
				if (bShow)
					exStyle |= WS_EX_CLIENTEDGE;
				else
					exStyle &= ~WS_EX_CLIENTEDGE;
				Win32.SetWindowLong(m_MdiClient.Handle, GWL_EXSTYLE, exStyle);
				// SWP_FRAMECHANGED applies the new extended style to the client frame, while the
				// other flags keep position, size and z-order.
				Win32.SetWindowPos(m_MdiClient.Handle, IntPtr.Zero, 0, 0, 0, 0,
									 SWP_NOSIZE | SWP_NOMOVE | SWP_NOZORDER | SWP_FRAMECHANGED);
			}
		}

		protected void AddMdiChildForm(MdiChildBase mdiChild)
		{
			mdiChild.FormClosed += mdiChild_FormClosed;
			mdiChild.Activated += mdiChild_Activated;

			// Images are keyed by the child's type name, so every child of one type shows the
			// image of the first such child added.
			string uid = mdiChild.GetType().Name;
			if (!imageListTabs.Images.ContainsKey(uid))
				imageListTabs.Images.Add(uid, mdiChild.Image);
			TabPage page = new TabPage(mdiChild.Text);
			mdiTabControl.TabPages.Add(page);
			page.ImageKey = uid;
			// Tag links the page back to its form; selection, middle-click closing and close
			// handling all depend on it.
			page.Tag = mdiChild;

			mdiChild.TabPage = page;
			// TabPage is attached before the child is shown, so later caption changes reach the
			// tab.
			mdiChild.MdiParent = this;
			m_TabSwitchOrder.Insert(0, page);
			mdiChild.Show();
			if (mdiChild.WindowState == FormWindowState.Maximized)
			{
				// hack so that form does not display a border.
				mdiChild.FormBorderStyle = FormBorderStyle.SizableToolWindow;
				mdiChild.FormBorderStyle = FormBorderStyle.Sizable;
			}
		}

		protected void RemoveMdiChildForm(MdiChildBase mdiChild)
		{
			// Unsubscribes first so that closing the form later does not touch a page that has
			// already been removed; unlike mdiChild_FormClosed, this does not dispose the page.
			mdiChild.FormClosed -= mdiChild_FormClosed;
			mdiChild.Activated -= mdiChild_Activated;
			mdiTabControl.TabPages.Remove(mdiChild.TabPage);
			mdiChild.Hide();
			mdiChild.MdiParent = null;
			m_TabSwitchOrder.Remove(mdiChild.TabPage);
		}

		private void MdiParent_Load(object sender, EventArgs e)
		{
			foreach (Control child in Controls)
			{
				if (child is MdiClient)
				{
					m_mdiClientNativeWindow = new MdiClientNativeWindow(child);
					return;
				}
			}
		}

		private void mdiChild_Activated(object sender, EventArgs e)
		{
			MdiChildBase mdiChild = (MdiChildBase)sender;
			if (mdiChild.TabPage != null && mdiTabControl.SelectedTab != mdiChild.TabPage)
			{
				// Setting SelectedTab raises SelectedIndexChanged, which calls Activate on the
				// child and moves the page to the front of the MRU list.
				mdiTabControl.Enabled = false;
				mdiTabControl.SelectedTab = mdiChild.TabPage;
				mdiTabControl.Enabled = true;
			}
		}

		private void mdiChild_FormClosed(object sender, FormClosedEventArgs e)
		{
			MdiChildBase mdiChild = (MdiChildBase)sender;
			if (mdiChild != null && mdiChild.TabPage != null)
			{
				mdiTabControl.TabPages.Remove(mdiChild.TabPage);
				// The page is disposed after it leaves the tab control, then dropped from the MRU
				// list by reference.
				mdiChild.TabPage.Dispose();
				m_TabSwitchOrder.Remove(mdiChild.TabPage);
			}
		}

		private void ShowTabSelectionMenu(TabControl tabs, Point p)
		{
			var menu = new ContextMenuStrip();
			menu.ImageList = tabs.ImageList;
			menu.Items.AddRange(GetTabPagesList(tabs));
			menu.Show(this, p);
		}

		private void ShowTabsContextMenu(TabControl tabs, Point p)
		{
			var menu = new ContextMenuStrip();
			menu.ImageList = tabs.ImageList;
			// The designer's shared close items are placed above a separator, followed by one new
			// item per tab.
			menu.Items.AddRange(new ToolStripItem[] { miClose, miCloseAll, miCloseAllButThis, toolStripSeparator1, });
			menu.Items.AddRange(GetTabPagesList(tabs));
			menu.Show(this, p);
		}

		private ToolStripMenuItem[] GetTabPagesList(TabControl tabs)
		{
			var result = new List<ToolStripMenuItem>();
			foreach (TabPage page in tabs.TabPages)
			{
				var mi = new ToolStripMenuItem(page.Text);
				// The current tab is shown in bold; each item's Tag holds its page for the click
				// handler.
				if (page == tabs.SelectedTab)
					mi.Font = new Font(mi.Font, FontStyle.Bold);
				mi.Tag = page;
				mi.ImageKey = page.ImageKey;
				mi.Click += (sender, e) =>
				{
					tabs.SelectedTab = null;
					tabs.SelectedTab = (TabPage)((ToolStripMenuItem)sender).Tag;
					Invalidate();
				};
				result.Add(mi);
			}

			return result.ToArray();
		}

		private void mdiTabControl_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				// Find the tab under the mouse, and select that one
				for (int i = 0; i < mdiTabControl.TabCount; i++)
				{
					// A right press only selects the tab under the pointer; the context menu opens
					// on release.
					if (mdiTabControl.GetTabRect(i).Contains(e.Location))
					{
						mdiTabControl.SelectedIndex = i;
						break;
					}
				}
			}
			else if (e.Button == MouseButtons.Left)
			{
				_tabsReordered = false;
				// Starts a possible drag; _tabsReordered stays false unless a swap actually
				// happens.
				_relocatableTab = GetTabPageFromXY(e.Location.X, e.Location.Y);
			}
			else if (e.Button == MouseButtons.Middle)
			{
				var tabPage = GetTabPageFromXY(e.Location.X, e.Location.Y);
				if (tabPage != null && tabPage.Tag is MdiChildBase)
					((MdiChildBase)tabPage.Tag).Close();
			}
		}

		private void mdiTabControl_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
				ShowTabsContextMenu(mdiTabControl, PointToClient(mdiTabControl.PointToScreen(e.Location)));
			else if (e.Button == MouseButtons.Left && !_tabsReordered)
			{
				// The selection menu opens only on a left release that neither dragged a tab nor
				// just selected one, with more than one tab and the pointer on the selected tab.
				if (!m_IsTabJustSelectedByClick)
				{
					// display tab selection menu on click, if there is more than one tab
					if (mdiTabControl.TabPages.Count > 1 && mdiTabControl.SelectedIndex >= 0)
					{
						// can only display tab selection menu if selected tab is visible
						if (mdiTabControl.GetTabRect(mdiTabControl.SelectedIndex).Contains(e.Location))
							ShowTabSelectionMenu(mdiTabControl, PointToClient(mdiTabControl.PointToScreen(e.Location)));
					}
				}
				m_IsTabJustSelectedByClick = false;
			}
			// Ends any drag and resets the cursor, whichever button was released.
			if (_relocatableTab != null)
			{
				_relocatableTab = null;
				_tabsReordered = false;
				Cursor = Cursors.Default;
			}
		}

		private void mdiTabControl_MouseMove(object sender, MouseEventArgs e)
		{
			if (_relocatableTab != null)
			{
				TabPage mouseOverTab = GetTabPageFromX(e.X);
				// Move the relocatable tab if needed
				if (_relocatableTab != mouseOverTab && CheckReordering(e.X))
				{
					mdiTabControl.SuspendLayout();
					try
					{
						if (mouseOverTab != null)
						{
							// Swaps the dragged tab with the one under the pointer: dragging B
							// over C in A B C removes C, inserts it at B's index 1, and gives A C
							// B.
							int nIndex = mdiTabControl.TabPages.IndexOf(_relocatableTab);
							mdiTabControl.TabPages.Remove(mouseOverTab);
							mdiTabControl.TabPages.Insert(nIndex, mouseOverTab);
							_tabsReordered = true;
						}
					}
					finally
					{
						mdiTabControl.ResumeLayout();
					}
				}
			}
		}

		private bool CheckReordering(int x)
		{
			// Requires the pointer to leave a band around the dragged tab before a swap. Example:
			// previous tab at X 0, dragged tab at X 80 and 40 wide gives a left bound of 40, where
			// the dragged tab's right edge would lie after moving left, so after the swap the
			// pointer is still over it and the tabs do not swap back.
			if (_relocatableTab != null)
			{
				int indexOf = mdiTabControl.TabPages.IndexOf(_relocatableTab);
				int left = x;
				int right = x;
				if (indexOf > 0)
					left = mdiTabControl.GetTabRect(indexOf - 1).X + mdiTabControl.GetTabRect(indexOf).Width;
				if (indexOf < (mdiTabControl.TabPages.Count - 1))
					right = Math.Max(mdiTabControl.GetTabRect(indexOf).Right, mdiTabControl.GetTabRect(indexOf + 1).X);
				return ((x < left) || (x > right));
			}
			return false;
		}

		private TabPage GetTabPageFromXY(int x, int y)
		{
			for (int nCounter = 0; nCounter < mdiTabControl.TabPages.Count; nCounter++)
			{
				if (mdiTabControl.GetTabRect(nCounter).Contains(x, y))
					return mdiTabControl.TabPages[nCounter];
			}
			return null;
		}

		private TabPage GetTabPageFromX(int x)
		{
			for (int nCounter = 0; nCounter < mdiTabControl.TabPages.Count; nCounter++)
			{
				Rectangle rectTab = mdiTabControl.GetTabRect(nCounter);
				// Strict bounds: a pointer exactly on a tab's left or right edge matches no tab.
				if ((x > rectTab.Left) && (x < (rectTab.Left + rectTab.Width)))
					return mdiTabControl.TabPages[nCounter];
			}
			return null;
		}

		private void miClose_Click(object sender, EventArgs e)
		{
			if (ActiveMdiChild != null)
				ActiveMdiChild.Close();
		}

		private void miCloseAll_Click(object sender, EventArgs e)
		{
			foreach (Form child in MdiChildren)
				child.Close();
		}

		private void miCloseAllButThis_Click(object sender, EventArgs e)
		{
			foreach (Form child in MdiChildren)
			{
				// Closes every MDI child except the active one; with no active child, all are
				// closed.
				if (child != ActiveMdiChild)
					child.Close();
			}
		}

		private void mdiTabControl_Selected(object sender, TabControlEventArgs e)
		{
			// remember whether tab has just been selected by the left click
			if (mdiTabControl.SelectedIndex >= 0 && MouseButtons == MouseButtons.Left)
			{
				// mouse button down selected the tab
				if (mdiTabControl.GetTabRect(mdiTabControl.SelectedIndex).Contains(mdiTabControl.PointToClient(MousePosition)))
					m_IsTabJustSelectedByClick = true;
			}
		}

		private void mdiTabControl_ControlAdded(object sender, ControlEventArgs e)
		{
			// The strip stays hidden while it has no pages and appears with the first one.
			if (mdiTabControl.TabCount > 0)
				mdiTabControl.Visible = true;
		}

		private void mdiTabControl_ControlRemoved(object sender, ControlEventArgs e)
		{
			if (mdiTabControl.TabCount == 0)
				mdiTabControl.Visible = false;
		}

		private void mdiTabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			// With no pages left, the strip is hidden instead of activating a child.
			if (mdiTabControl.HasChildren)
			{
				if (mdiTabControl.SelectedTab != null)
				{
					var mdiChild = mdiTabControl.SelectedTab.Tag as MdiChildBase;
					if (mdiChild != null)
						mdiChild.Activate();
				}
				// While the filter reports a switch in progress, the MRU order stays unchanged;
				// ProcessTabSwitchEnd moves the final choice to the front.
				if (!m_TabSwitchMessageFilter.Switching && m_TabSwitchOrder.Contains(mdiTabControl.SelectedTab))
				{
					// Move selected page in front of list.
					m_TabSwitchOrder.Remove(mdiTabControl.SelectedTab);
					m_TabSwitchOrder.Insert(0, mdiTabControl.SelectedTab);
				}
			}
			else
				mdiTabControl.Visible = false;
		}
	}
}
