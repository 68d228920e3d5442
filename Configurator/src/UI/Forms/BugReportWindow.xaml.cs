/*
 * Lets the user send a bug report with contact details, a message and technical log text, without
 * blocking the window while it goes out. The constructor fills the fields from saved settings and
 * the log, then subscribes to the reporter's Success and Error events. Clicking Send disables the
 * layout, saves the contact details and runs the send on a thread-pool thread. The reporter's
 * events are marshalled back to the UI thread, where one of two status methods reports the result
 * and enables the layout again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Configurator.Utils;
using System.Threading;
using System.Net;

namespace Configurator.UI.Forms
{
	/// <summary>
	/// Логика взаимодействия для BugReportWindow.xaml
	/// </summary>
	public partial class BugReportWindow : Window
	{
		private BugReporter _bugReporter = new BugReporter();

		public BugReportWindow(string title = "")
		{
			InitializeComponent();

			// Both handlers are attached before any send can start, so a result raised by the
			// background send always reaches the window.
			_bugReporter.Error += new EventHandler<ErrorEventArgs>(_bugReporter_Error);
            _bugReporter.Success += new EventHandler<EventArgs>(_bugReporter_Success);

			tbName.Text = Settings.Current.BugReportContactName;
			tbEmail.Text = Settings.Current.BugReportContactEmail;

            // The title panel shows only when a non-empty title was passed.
            Message.Visibility = !string.IsNullOrEmpty(title) ? Visibility.Visible : Visibility.Collapsed;
            txtTitle.Text = title;

            expTechInfo.Visibility = Visibility.Visible;
            txtTechInfo.Text = Log.GetErrorReportInfo();
		}

		private void _bugReporter_Success(object sender, EventArgs e)
		{
            // The send runs off the UI thread, so status changes go through Dispatcher.Invoke
            // before they touch any control.
            Dispatcher.Invoke(new Action<string>(SetSuccessStatus), Program.Language["BRW_SendSuccessful"]);
		}

		private void _bugReporter_Error(object sender, ErrorEventArgs e)
		{
            // An exception's message is preferred, and ErrorText is used only when no exception is
            // attached.
            string errorText = e.Exception == null ? e.ErrorText : e.Exception.Message;
			string status = string.Format("{0} {1}.", Program.Language["BRW_SendFailed"], errorText);

			// Network failures get an extra hint appended, giving "<failed text> <error>.
			// <connection hint>".
			if (e.Exception is WebException)
			{
                
                status = string.Format("{0} {1}", status, Program.Language["BRW_PossibleInternetConnectionProblem"]);
			}

            Dispatcher.Invoke(new Action<string>(SetErrorStatus), status);
		}

		private void btnSend_Click(object sender, RoutedEventArgs e)
		{
			// A blank or whitespace-only name or email only asks for confirmation; the user may
			// still send without contact details.
			if (tbName.Text == null || tbName.Text.Trim().Length == 0 || tbEmail.Text == null || tbEmail.Text.Trim().Length == 0)
			{
				bool proceed = UI.Utils.WindowManager.ShowConfirmationMessage(Program.Language["BRW_NoContactInformationAvailable"]);

				if (!proceed)
				{
					return;
				}
			}

			SetSendingStatus();

			// Control values are copied to locals here because the worker thread must not read the
			// controls itself.
			string name = tbName.Text;
			string email = tbEmail.Text;
			string message = tbMessage.Text;
			string errorData = txtTechInfo.Text;

			// The contact details are saved as soon as sending starts, whether or not the send
			// then succeeds.
			Settings.Current.BugReportContactName = name;
			Settings.Current.BugReportContactEmail = email;

			ThreadPool.QueueUserWorkItem(o =>
				{
					_bugReporter.Send(name, email, message, errorData);
				});
		}

		private void SetErrorStatus(string text)
		{
			tbStatus.Text = text;
			tbStatus.Foreground = Brushes.Red;
			busyAnimation.Visibility = Visibility.Hidden;
			gridLayout.IsEnabled = true;
		}

		private void SetSuccessStatus(string text)
		{
			tbStatus.Text = text;
			tbStatus.Foreground = Brushes.Green;
			busyAnimation.Visibility = Visibility.Hidden;
			gridLayout.IsEnabled = true;
            // After a success the message is cleared and the technical info is reloaded, so the
            // next report starts fresh.
            tbMessage.Text = string.Empty;
            txtTechInfo.Text = Log.GetErrorReportInfo();
		}

		private void SetSendingStatus()
		{
			tbStatus.Text = Program.Language["BRW_Sending"];
			tbStatus.Foreground = SystemColors.ControlTextBrush;
			busyAnimation.Visibility = Visibility.Visible;
			gridLayout.IsEnabled = false;
		}

		private void Window_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				this.Close();
			}
		}

        private void expTechInfo_Expanded(object sender, RoutedEventArgs e)
        {
            // Expanding the technical info gives its row the remaining space and pins the message
            // box at 100 units; collapsing undoes both.
            Row4.Height = new GridLength(0, GridUnitType.Auto);
            Row5.Height = new GridLength(1, GridUnitType.Star);
            tbMessage.Height = 100;
        }

        private void expTechInfo_Collapsed(object sender, RoutedEventArgs e)
        {
            Row4.Height = new GridLength(1, GridUnitType.Star);
            Row5.Height = new GridLength(0, GridUnitType.Auto);
            tbMessage.Height = double.NaN;
        }
	}
}
