/*
 * A text box that accepts only text matching a regular expression, checked case-insensitively on
 * every change. After each accepted change it saves the text and the caret's character index. A
 * rejected change puts that saved text and caret back and raises InvalidTextReplaced.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;

namespace Configurator.UI.Components
{
	public class PatternTextBox : TextBox
	{

		private string _BufferText = "";
		private int _BufferIndex;
		/// <summary>
		/// The default ".*" accepts any text.
		/// </summary>
		private string _Pattern = ".*";

		public string Pattern
		{
			get { return _Pattern; }
			set { _Pattern = value; }
		}

		protected override void OnTextChanged(EventArgs e)
		{
			// Empty text is always accepted and clears the saved state, so a later rejection
			// restores an empty box with the caret at 0.
			if (this.Text.Length > 0)
			{
				if (Regex.IsMatch(this.Text, _Pattern, RegexOptions.IgnoreCase))
				{
					this._BufferText = this.Text;
					POINT p;
					GetCaretPos(out p);
					// 0xD7 is EM_CHARFROMPOS, which turns the caret's pixel point into a character
					// index.
					this._BufferIndex = (int)SendMessage(this.Handle, 0xD7, IntPtr.Zero, MakeLParam(p.x, p.y));
				}
				else
				{
					// Assigning Text re-enters this method with the restored text, so TextChanged
					// subscribers see that value. The return below keeps the rejected text from
					// being reported.
					this.Text = this._BufferText;
					this.SelectionStart = this._BufferIndex;
					this.Focus();
					OnInvalidTextReplaced();
					return;
				}
			}
			else
			{
				this._BufferText = "";
				this._BufferIndex = 0;
			}
			base.OnTextChanged(e);
		}

		[DllImport("User32.dll", EntryPoint = "GetCaretPos")]
		public static extern bool GetCaretPos(out POINT lpPoint);

		[DllImport("User32.dll", EntryPoint = "SendMessage")]
		public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		private static IntPtr MakeLParam(int wLow, int wHigh)
		{
			// Packs two 16-bit values as Win32 lParam: x=5, y=20 gives (20<<16)|5 = 0x00140005.
			// The low word is masked so a negative x cannot spill into the high word.
			return (IntPtr)((int)(wHigh << 16) | (int)(wLow & 0xFFFF));
		}

		public event EventHandler InvalidTextReplaced;

		protected virtual void OnInvalidTextReplaced()
		{
			if (InvalidTextReplaced != null)
			{
				InvalidTextReplaced(this, EventArgs.Empty);
			}
		}

	}

}
