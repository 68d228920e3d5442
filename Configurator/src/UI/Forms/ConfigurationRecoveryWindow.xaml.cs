/*
 * Lists saved recovery copies of a configuration, newest first, and passes the user's choices to
 * whoever subscribes. The window opens, saves or deletes nothing by itself: each button or
 * double-click raises an event that carries the chosen item, and the subscriber does the real
 * work. The window also opens centred on the main form and answers F1 with a help topic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Configurator.Utils;
using Configurator.UI.Utils;
using System.Windows.Forms;

namespace Configurator.UI.Forms
{
	/// <summary>
	/// Логика взаимодействия для ConfigurationRecoveryWindow.xaml
	/// </summary>
	public partial class ConfigurationRecoveryWindow : Window, ISupportsContextHelp
	{
		/// <summary>
		/// Each event is raised only when it has a subscriber; with none, the click does nothing.
		/// </summary>
		public event EventHandler<ConfigurationRecoveryDataEventArgs> Open;
		public event EventHandler<ConfigurationRecoveryDataEventArgs> Save;
		public event EventHandler<ConfigurationRecoveryDataEventArgs> Delete;
		public event EventHandler DeleteAll;

		protected virtual void OnOpen(ConfigurationRecoveryData data)
		{
			if (Open != null)
			{
				Open(this, new ConfigurationRecoveryDataEventArgs() { RecoveryData = data });
			}
		}

		protected virtual void OnSave(ConfigurationRecoveryData data)
		{
			if (Save != null)
			{
				Save(this, new ConfigurationRecoveryDataEventArgs() { RecoveryData = data });
			}
		}

		protected virtual void OnDelete(ConfigurationRecoveryData data)
		{
			if (Delete != null)
			{
				Delete(this, new ConfigurationRecoveryDataEventArgs() { RecoveryData = data });
			}
		}

		protected virtual void OnDeleteAll()
		{
			if (DeleteAll != null)
			{
				DeleteAll(this, EventArgs.Empty);
			}
		}

		public ConfigurationRecoveryWindow()
		{
			InitializeComponent();
            // The window is centred on the main form, for example left 100, main width 800 and own
            // width 400 give 100 + 400 - 200 = 300.
            Left = MainForm.Current.Left + MainForm.Current.Width / 2 - this.Width / 2;
            Top = MainForm.Current.Top + MainForm.Current.Height / 2 - this.Height / 2;
		}

		public IEnumerable<ConfigurationRecoveryData> RecoveryData
		{
			get
			{
				// The getter returns the sorted sequence that the setter stored, not the exact
				// object that was assigned.
				return (IEnumerable<ConfigurationRecoveryData>)lbRecoveryData.ItemsSource;
			}
			set
			{
				if (value != null)
				{
					// Items are sorted by LastSaveTime, latest first, and the sort runs lazily
					// each time the list enumerates its source.
					lbRecoveryData.ItemsSource = value.OrderByDescending(q => q.LastSaveTime);
				}
				else
				{
					lbRecoveryData.ItemsSource = null;
				}
			}
		}

		private void btnClose_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}

		private void recoveryItem_MouseDoubleClick(object sender, RoutedEventArgs e)
		{
			// A double-clicked row's DataContext is its bound recovery item, so the row itself
			// need not be selected.
			ConfigurationRecoveryData data = (ConfigurationRecoveryData)((ListBoxItem)sender).DataContext;
			OnOpen(data);
		}

		private void btnOpen_Click(object sender, RoutedEventArgs e)
		{
			// With no selection SelectedValue is null, and that null is passed on to the event
			// unchanged.
			ConfigurationRecoveryData data = (ConfigurationRecoveryData)lbRecoveryData.SelectedValue;
			OnOpen(data);
		}

		private void btnSave_Click(object sender, RoutedEventArgs e)
		{
			ConfigurationRecoveryData data = (ConfigurationRecoveryData)lbRecoveryData.SelectedValue;
			OnSave(data);
		}

		private void btnDelete_Click(object sender, RoutedEventArgs e)
		{
			ConfigurationRecoveryData data = (ConfigurationRecoveryData)lbRecoveryData.SelectedValue;
			OnDelete(data);
		}

		private void btnDeleteAll_Click(object sender, RoutedEventArgs e)
		{			
			OnDeleteAll();
		}

		public HelpCommand GetCommand()
		{
			return HelpCommand.CreateTopicCommand("WorkingWithConfiguration");
		}

		/// <summary>
		/// F1 opens help for this window, and GetCommand supplies the topic it uses.
		/// </summary>
		private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			if (e.Key == Key.F1)
				MainForm.ShowHelp(MainForm.Current, this);
		}
	}
}
