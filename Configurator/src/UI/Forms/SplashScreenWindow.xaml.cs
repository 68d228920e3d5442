/*
 * Shows the version string and a changeable status message while the application starts. Setting
 * Message forces a dispatcher pass, so the new text is drawn even while the UI thread is busy with
 * startup work.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Configurator.UI.Utils;
using System.Security.Permissions;

namespace Configurator.UI.Forms
{
	/// <summary>
	/// Логика взаимодействия для SplashScreenWindow.xaml
	/// </summary>
	public partial class SplashScreenWindow : Window
	{
		public SplashScreenWindow()
		{
			InitializeComponent();
			txtVersion.Text = Program.GetVersionString(4);
		}

        public string Message
        {
            get
            {
                return (string)txtMessage.Content;
            }
            set
            {
                txtMessage.Content = value;
                DoEvents();
            }
        }
        [SecurityPermissionAttribute(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        private static void DoEvents()
        {
            // A nested frame is pushed and ExitFrames is queued at Background priority. Every
            // pending higher-priority item, including layout and rendering, runs before the frame
            // ends and control returns to the caller.
            DispatcherFrame frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(ExitFrames), frame);
            Dispatcher.PushFrame(frame);
        }
        private static object ExitFrames(object frame)
        {
            ((DispatcherFrame)frame).Continue = false;
            return null;
        }
	}
}
