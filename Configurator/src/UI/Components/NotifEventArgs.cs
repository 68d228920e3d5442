/*
 * Event data carrying a window handle, an id and a notification code, with named codes for undo,
 * redo, save, cut, copy and paste changes and two true/false codes.
 */
using System;

namespace Configurator.UI.Components
{

	public class NotifEventArgs : EventArgs
	{

		public IntPtr hWnd;

		public int sID;

		public int sCode;

		/// <summary>
		/// A default instance has a zero handle and zero id and code.
		/// </summary>
		public NotifEventArgs()
		{
			this.hWnd = IntPtr.Zero;
			this.sID = 0;
			this.sCode = 0;
		}

		public const int NOTIFY_UNDOCHANGE = 10001;

		public const int NOTIFY_REDOCHANGE = 10002;

		public const int NOTIFY_SAVECHANGE = 10003;

		public const int NOTIFY_CUTCHANGE = 10004;

		public const int NOTIFY_COPYCHANGE = 10005;

		public const int NOTIFY_PASTECHANGE = 10006;

		public const int NOTIFY_TOTRUE = 21000;

		public const int NOTIFY_TOFALSE = 22000;

	}

}
