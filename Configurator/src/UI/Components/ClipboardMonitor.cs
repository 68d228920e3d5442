using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Configurator.UI.Components
{
	public class ClipboardChangedEventArgs : EventArgs
	{
		public ClipboardChangedEventArgs(IDataObject dataObject)
		{
			DataObject = dataObject;
		}

		/// <summary>
		/// The clipboard content after the change.
		/// </summary>
		public IDataObject DataObject { get; private set; }
	}

	/// <summary>
	/// Raises ClipboardChanged whenever the system clipboard content changes, through a hidden
	/// window registered as a clipboard format listener.
	/// </summary>
	public class ClipboardMonitor : NativeWindow
	{
		private const int WM_CLIPBOARDUPDATE = 0x031D;

		[DllImport("user32.dll", SetLastError = true)]
		private static extern bool AddClipboardFormatListener(IntPtr hwnd);

		public event EventHandler<ClipboardChangedEventArgs> ClipboardChanged;

		public ClipboardMonitor()
		{
			CreateHandle(new CreateParams { Caption = string.Empty });
			try
			{
				AddClipboardFormatListener(Handle);
			}
			catch (EntryPointNotFoundException)
			{
				// Systems without the listener API (Mono's user32) get no notifications.
			}
			catch (DllNotFoundException)
			{
			}
		}

		protected override void WndProc(ref Message m)
		{
			if (m.Msg == WM_CLIPBOARDUPDATE && ClipboardChanged != null)
				ClipboardChanged(this, new ClipboardChangedEventArgs(Clipboard.GetDataObject()));
			base.WndProc(ref m);
		}
	}
}
