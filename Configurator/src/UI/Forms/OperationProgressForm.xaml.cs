/*
 * Shows a modal-style progress window for a long operation, with optional info content above the
 * bar and an optional Cancel button. Once loaded, it strips the system menu from its native window
 * style, so the title bar has no close button. Closing is blocked until the class's own Close is
 * called, and Cancel only raises an event for the caller to act on.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Configurator.UI.Utils;

namespace Configurator.UI.Forms
{
	public partial class OperationProgressForm : Window
	{
    	private const Int32 GWL_STYLE = -16;
        private const Int32 WS_SYSMENU = 0x80000;
		[DllImport("user32.dll", SetLastError = true)]
		private static extern Int32 GetWindowLong(IntPtr hWnd, Int32 nIndex);
		[DllImport("user32.dll")]
		private static extern Int32 SetWindowLong(IntPtr hWnd, Int32 nIndex, Int32 dwNewLong);

		/// <summary>
		/// The null is cast to UIElement so the call picks the UIElement constructor rather than
		/// the string one.
		/// </summary>
		public OperationProgressForm() : this("", (UIElement)null)
		{

		}

		/// <summary>
		/// Shows the message as wrapped text above the progress bar.
		/// </summary>
		public OperationProgressForm(string title, string message)
			: this(title, new TextBlock { Text = message, TextWrapping = TextWrapping.Wrap, VerticalAlignment = System.Windows.VerticalAlignment.Center })
		{
		}

		/// <summary>
		/// While true, the Closing handler cancels every close attempt, including Alt+F4.
		/// </summary>
		bool _suppressClosing = true;

		public OperationProgressForm(string title, UIElement infoElement)
		{
			InitializeComponent();
		    Title = title;
		    if (infoElement != null)
		    {
		        // The info element goes into grid row 0, above the progress bar.
		        infoElement.SetValue(Grid.RowProperty, 0);
		        grid.Children.Add(infoElement);
		    }      
            Left = MainForm.Current.Left + MainForm.Current.Width/2 - this.Width/2;
            Top = MainForm.Current.Top + MainForm.Current.Height/2 - this.Height/2;
		}

		public bool IsProgressIndeterminate
		{
			get
			{
				return this.progress.IsIndeterminate;
			}
			set
			{
				this.progress.IsIndeterminate = value;
			}
		}

        public bool CancelButtonVisible
        {
            get
            {
                return this.btnCancel.Visibility == Visibility.Visible;
            }
            set
            {
                this.btnCancel.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }

		public event EventHandler CancelButtonPressed;

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			IntPtr hwnd = new System.Windows.Interop.WindowInteropHelper(this).Handle;
			// Clearing WS_SYSMENU removes the title-bar menu and close button; it runs on Loaded
			// because the window handle exists only then.
			SetWindowLong(hwnd, GWL_STYLE, GetWindowLong(hwnd, GWL_STYLE) & ~WS_SYSMENU);
		}

		/// <summary>
		/// Close is hidden with new, not overridden, so a call made through a Window reference
		/// still hits the Closing cancel.
		/// </summary>
		new public void Close()
		{
            _suppressClosing = false;
			base.Close();
		}
        
		private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
            e.Cancel = _suppressClosing;
		}

		public void SetProgress(double value)
		{
			// The progress bar range is 0 to 1, as in OperationProgressState, so 0.5 shows half done.
			this.progress.Value = value;
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{ 
			// The button does not close the window or stop anything; the subscriber decides what
			// cancelling means.
			if (this.CancelButtonPressed != null)
			{
				CancelButtonPressed(this, EventArgs.Empty);
			}
		}
    }
}
