using System.Windows.Forms;

namespace Configurator.UI.Utils
{
	/// <summary>
	/// Reads modifier keys from the key state that drag-and-drop events carry.
	/// </summary>
	public static class KeyState
	{
		/// <summary>
		/// Bit 8 of DragEventArgs.KeyState is the Ctrl key.
		/// </summary>
		private const int CtrlKey = 8;

		public static bool IsCtrlPressed(DragEventArgs e)
		{
			return (e.KeyState & CtrlKey) == CtrlKey;
		}
	}
}
