using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Configurator.Properties;

namespace Configurator.UI.Forms
{
	/// <summary>
	/// The information window: the list of messages of compilation, running, installation and
	/// other operations. It floats over the main window or is docked at its bottom.
	/// </summary>
	public class InfoWindowForm : Form
	{
		/// <summary>
		/// The kinds of messages; each has its own icon.
		/// </summary>
		public enum MessageType
		{
			Info,
			Warning,
			SRError,
			ScriptCompilationComplete,
			ScriptCompilationFailed,
			ProjectCompilationComplete,
			CompilatonInternalError,
			ConfigFileCorrupted
		}

		private readonly DataGridView m_InfoGrid = new DataGridView();
		private readonly ToolStripMenuItem m_MenuDock = new ToolStripMenuItem();
		private readonly ToolStripMenuItem m_MenuClear = new ToolStripMenuItem();
		private Form m_Parent;

		public InfoWindowForm()
		{
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			Size = new Size(800, 100);

			m_InfoGrid.Dock = DockStyle.Fill;
			m_InfoGrid.ReadOnly = true;
			m_InfoGrid.AllowUserToAddRows = false;
			m_InfoGrid.AllowUserToDeleteRows = false;
			m_InfoGrid.RowHeadersVisible = false;
			m_InfoGrid.ColumnHeadersVisible = false;
			m_InfoGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			m_InfoGrid.BackgroundColor = SystemColors.Window;
			m_InfoGrid.Columns.Add(new DataGridViewImageColumn { Width = 20 });
			m_InfoGrid.Columns.Add(new DataGridViewTextBoxColumn { AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
			m_InfoGrid.ContextMenuStrip = new ContextMenuStrip();
			m_InfoGrid.ContextMenuStrip.Items.AddRange(new ToolStripItem[] { m_MenuDock, m_MenuClear });
			m_MenuDock.Click += (s, e) => { if (Docked) UndockWindow(); else DockWindow(); };
			m_MenuClear.Click += (s, e) => Clear();
			Controls.Add(m_InfoGrid);

			SetLanguage();
			Program.LanguageChanged += (s, e) => SetLanguage();
		}

		private void SetLanguage()
		{
			Text = Program.Language["MainMenuInformationWindow"];
			m_MenuDock.Text = Program.Language["InfoWindowDock"];
			m_MenuClear.Text = Program.Language["InfoWindowClear"];
		}

		/// <summary>
		/// Gets the grid that lists the messages; each row's Tag holds the message's object.
		/// </summary>
		public DataGridView InfoGrid
		{
			get { return m_InfoGrid; }
		}

		/// <summary>
		/// Gets whether the window is docked at the bottom of its parent.
		/// </summary>
		public bool Docked
		{
			get { return !TopLevel; }
		}

		/// <summary>
		/// Adds a message to the list.
		/// </summary>
		/// <param name="type">The kind of message.</param>
		/// <param name="clip">The object the message is about: a compilation error, a file path,
		/// an exception, or null.</param>
		/// <param name="text">The message text.</param>
		public void AddMessage(MessageType type, object clip, string text)
		{
			int index = m_InfoGrid.Rows.Add(GetImage(type), text);
			m_InfoGrid.Rows[index].Tag = clip;
			m_InfoGrid.FirstDisplayedScrollingRowIndex = index;
		}

		/// <summary>
		/// Removes all messages.
		/// </summary>
		public void Clear()
		{
			m_InfoGrid.Rows.Clear();
		}

		/// <summary>
		/// Sets the window that the information window docks in or floats over.
		/// </summary>
		public void SetParent(Form parent)
		{
			m_Parent = parent;
			if (!Docked)
				Owner = parent;
		}

		/// <summary>
		/// Docks the window at the bottom of the parent's client area, above the parent's
		/// bottom bars.
		/// </summary>
		public void DockWindow()
		{
			bool visible = Visible;
			Owner = null;
			TopLevel = false;
			Dock = DockStyle.Bottom;
			m_Parent.Controls.Add(this);
			// Docking runs from the last control to the first, so taking the place of the first
			// bar docked at the bottom puts the window above the bars and below what fills the rest.
			m_Parent.Controls.SetChildIndex(this, m_Parent.Controls.Cast<Control>()
				.Where(c => c != this && c.Dock == DockStyle.Bottom)
				.Select(c => m_Parent.Controls.GetChildIndex(c))
				.DefaultIfEmpty(m_Parent.Controls.Count - 1).Min());
			Visible = visible;
			m_MenuDock.Checked = true;
		}

		/// <summary>
		/// Makes the window float over the parent.
		/// </summary>
		public void UndockWindow()
		{
			bool visible = Visible;
			m_Parent.Controls.Remove(this);
			Dock = DockStyle.None;
			TopLevel = true;
			Owner = m_Parent;
			Visible = visible;
			m_MenuDock.Checked = false;
		}

		private static Image GetImage(MessageType type)
		{
			switch (type)
			{
				case MessageType.Info:
					return Resources.Info_Info;
				case MessageType.Warning:
					return Resources.warning;
				case MessageType.ScriptCompilationComplete:
					return Resources.Info_SMod;
				case MessageType.ProjectCompilationComplete:
					return Resources.Info_SMak;
				default:
					return Resources.Info_SError;
			}
		}
	}
}
