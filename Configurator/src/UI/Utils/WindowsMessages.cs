namespace Configurator.UI.Utils
{
	/// <summary>
	/// The window messages that the controls here handle in WndProc.
	/// </summary>
	public enum WindowsMessages
	{
		WM_PAINT = 0x000F,
		WM_ERASEBKGND = 0x0014,
		WM_LBUTTONUP = 0x0202,
		WM_LBUTTONDBLCLK = 0x0203
	}
}
