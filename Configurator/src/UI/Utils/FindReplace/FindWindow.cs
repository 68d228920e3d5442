using System.Windows;

namespace Configurator.UI.Utils.FindReplace
{
	/// <summary>
	/// The modeless find and replace window; SearchManager puts a FindReplaceControl in it.
	/// </summary>
	public class FindWindow : Window
	{
		public FindWindow()
		{
			Title = Program.Language["MainMenuFind"];
			Width = 420;
			Height = 360;
			ResizeMode = ResizeMode.NoResize;
			ShowInTaskbar = false;
			WindowStartupLocation = WindowStartupLocation.Manual;
		}
	}
}
