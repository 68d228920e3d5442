/*
 * A tree view that paints through an offscreen bitmap sized to the control, to avoid flicker. It
 * suspends redraw between each expand or collapse and its completion. It can also stop a
 * double-click from toggling a node. WndProc sets a flag on a double-click before the control
 * handles it, and the next before-expand or before-collapse cancels and clears it.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Configurator.UI.Utils;

namespace Configurator.UI.Components
{

	public class TreeViewEx : TreeView
	{
		protected bool m_bDoubleClickToggleNode = true;
		/// <summary>
		/// Set only while toggling is off. It is cleared by the cancelled expand or collapse, or by
		/// the following mouse-up if none happened.
		/// </summary>
		protected bool m_bDoubleClick = false;

		private Bitmap internalBitmap;
		private Graphics internalGraphics;

		private void DisposeInternal()
		{
			if (internalGraphics != null)
			{
				internalGraphics.Dispose();
			}

			if (internalBitmap != null)
			{
				internalBitmap.Dispose();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				DisposeInternal();
			}
			base.Dispose(disposing);
		}

		protected override void OnResize(EventArgs e)
		{
			// The buffer is rebuilt only when the size changes. A zero width or height keeps the
			// old buffer, since a Bitmap cannot be zero-sized.
			if (internalBitmap == null || internalBitmap.Width != this.Width || internalBitmap.Height != this.Height)
			{
				if (this.Width != 0 && this.Height != 0)
				{
					DisposeInternal();

					internalBitmap = new Bitmap(this.Width, this.Height);
					internalGraphics = Graphics.FromImage(internalBitmap);
				}
			}
			base.OnResize(e);
		}

		[DefaultValue(true)]
		public bool ToggleNodeOnDoubleClick
		{
			get { return m_bDoubleClickToggleNode; }
			set { m_bDoubleClickToggleNode = value; }
		}

		protected override void OnBeforeCollapse(TreeViewCancelEventArgs e)
		{
			if (!m_bDoubleClickToggleNode && m_bDoubleClick)
			{
				e.Cancel = true;
				m_bDoubleClick = false;
				return;
			}

			base.OnBeforeCollapse(e);
			if (!e.Cancel)
			{
				// Redraw is suspended only when the collapse goes ahead, because a cancelled one
				// gets no OnAfterCollapse to turn it back on.
				DisableRedraw();
			}
		}

		protected override void OnAfterCollapse(TreeViewEventArgs e)
		{
			base.OnAfterCollapse(e);
			EnableRedraw();
		}

		protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
		{
			if (!m_bDoubleClickToggleNode && m_bDoubleClick)
			{
				e.Cancel = true;
				m_bDoubleClick = false;
				return;
			}

			base.OnBeforeExpand(e);
			if (!e.Cancel)
			{
				DisableRedraw();
			}
		}

		protected override void OnAfterExpand(TreeViewEventArgs e)
		{
			base.OnAfterExpand(e);
			EnableRedraw();
		}

		private void EnableRedraw()
		{
			// 0x00B is WM_SETREDRAW, and a wParam of 1 turns drawing back on.
			Win32.SendMessage(this.Handle, new IntPtr(0x00B), new IntPtr(1), new IntPtr(0));
		}

		private void DisableRedraw()
		{
			Win32.SendMessage(this.Handle, new IntPtr(0x00B), new IntPtr(0), new IntPtr(0));
		}

		protected override void WndProc(ref Message m)
		{
			switch ((WindowsMessages)m.Msg)
			{
				case WindowsMessages.WM_LBUTTONDBLCLK:
					if (!m_bDoubleClickToggleNode)
					{
						// The flag must be set here, before base.WndProc, because the default
						// double-click handling is what raises the before-expand and
						// before-collapse events.
						m_bDoubleClick = true;
					}
					break;

				case WindowsMessages.WM_LBUTTONUP:
					if (!m_bDoubleClickToggleNode && m_bDoubleClick)
					{
						m_bDoubleClick = false;
					}
					break;

				case WindowsMessages.WM_PAINT:
					{
						if (internalGraphics == null)
						{
							// A paint can arrive before any resize, so this builds the buffer on
							// demand.
							OnResize(EventArgs.Empty);
						}

						Win32.RECT rect = new Win32.RECT();

						// A zero return means nothing needs repainting, and the message falls
						// through to the default handling.
						if (Win32.GetUpdateRect(m.HWnd, ref rect, false) != 0)
						{
							Win32.PAINTSTRUCT ps = new Win32.PAINTSTRUCT();

							using (Graphics target = Graphics.FromHdc(Win32.BeginPaint(m.HWnd, ref ps)))
							{
								IntPtr hDC = internalGraphics.GetHdc();
								// 0x318 is WM_PRINTCLIENT, which makes the native tree draw into
								// the bitmap's device context. OnPaint then draws over it, and the
								// bitmap is copied to the screen in one step.
								Message message = Message.Create(this.Handle, 0x318, hDC, new IntPtr(0));
								this.DefWndProc(ref message);
								// The HDC must be released before internalGraphics is used again
								// for OnPaint.
								internalGraphics.ReleaseHdc(hDC);
								this.OnPaint(new PaintEventArgs(internalGraphics, Rectangle.FromLTRB(rect.left, rect.top, rect.right, rect.bottom)));

								target.DrawImage(internalBitmap, 0, 0);
							}

							Win32.EndPaint(m.HWnd, ref ps);
							return;
						}
					}
					break;

				case WindowsMessages.WM_ERASEBKGND:
					// Background erasing is skipped because the bitmap copy covers the whole
					// client area.
					return;
			}

			base.WndProc(ref m);
		}

	}
}
