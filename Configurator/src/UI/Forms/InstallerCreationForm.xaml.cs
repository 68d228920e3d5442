using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Configurator.Utils;

namespace Configurator.UI.Forms
{
	/// <summary>
	/// Installer options: the new installer's path, the initial installer it is built from, the
	/// database and the signing key. The values come from the settings of the active platform and
	/// go back there on OK, where Result becomes true. With tmpFile the installer is built into a
	/// temporary file, so its path can't be chosen.
	/// </summary>
	public partial class InstallerCreationForm : Window
	{
		/// <summary>
		/// The handle of the owning main window.
		/// </summary>
		public IntPtr handle;

		private readonly bool _tmpFile;
		private readonly bool _android = Settings.Current.ActivePlatform == Platform.Android;

		public InstallerCreationForm(bool tmpFile)
		{
			InitializeComponent();
			_tmpFile = tmpFile;
			Title = Program.Language["MainMenuInstallationOptions"];
			lblNewFilePath.Content = Program.Language["ICF_NewFilePath"];
			lblInitPath.Content = Program.Language["ICF_InitPath"];
			lblDBPath.Content = Program.Language["ICF_DBPath"];
			lblKeyPath.Content = Program.Language["ICF_KeyPath"];
			lblKeyAlias.Content = Program.Language["ICF_KeyAlias"];
			lblKeyPassphrase.Content = Program.Language["ICF_KeyPassphrase"];
			btnOK.Content = Program.Language["ButtonOK"];
			btnCancel.Content = Program.Language["ButtonCancel"];

			Settings settings = Settings.Current;
			tbNewFilePath.Text = _android ? settings.NewApkPath : settings.NewCabPath;
			tbInitPath.Text = _android ? settings.InitialApkPath : settings.InitialCabPath;
			tbDBPath.Text = settings.AndroidDbPath;
			tbKeyPath.Text = settings.AndroidSignFilePath;
			tbKeyAlias.Text = settings.AndroidKeyAlias;
			tbKeyPassphrase.Password = settings.AndroidKeyPassphrase;
			tbNewFilePath.IsEnabled = btnNewFilePath.IsEnabled = !tmpFile;
		}

		public bool Result { get; private set; }

		/// <summary>
		/// The initial installer that the new one is built from.
		/// </summary>
		public string InitPath
		{
			get { return tbInitPath.Text; }
		}

		private string InstallerFilter
		{
			get { return _android ? "*.apk|*.apk" : "*.cab|*.cab"; }
		}

		private static void Browse(FileDialog dialog, TextBox target, string filter)
		{
			dialog.Filter = filter;
			if (!string.IsNullOrEmpty(target.Text))
				dialog.FileName = target.Text;
			if (dialog.ShowDialog() == true)
				target.Text = dialog.FileName;
		}

		private void btnNewFilePath_Click(object sender, RoutedEventArgs e)
		{
			Browse(new SaveFileDialog(), tbNewFilePath, InstallerFilter);
		}

		private void btnInitPath_Click(object sender, RoutedEventArgs e)
		{
			Browse(new OpenFileDialog(), tbInitPath, InstallerFilter);
		}

		private void btnDBPath_Click(object sender, RoutedEventArgs e)
		{
			Browse(new OpenFileDialog(), tbDBPath, "*.*|*.*");
		}

		private void btnKeyPath_Click(object sender, RoutedEventArgs e)
		{
			Browse(new OpenFileDialog(), tbKeyPath, "*.*|*.*");
		}

		private void btnOK_Click(object sender, RoutedEventArgs e)
		{
			Settings settings = Settings.Current;
			if (_android)
			{
				if (!_tmpFile)
					settings.NewApkPath = tbNewFilePath.Text;
				settings.InitialApkPath = tbInitPath.Text;
			}
			else
			{
				if (!_tmpFile)
					settings.NewCabPath = tbNewFilePath.Text;
				settings.InitialCabPath = tbInitPath.Text;
			}
			settings.AndroidDbPath = tbDBPath.Text;
			settings.AndroidSignFilePath = tbKeyPath.Text;
			settings.AndroidKeyAlias = tbKeyAlias.Text;
			settings.AndroidKeyPassphrase = tbKeyPassphrase.Password;
			Settings.Save();
			Result = true;
			Close();
		}
	}
}
