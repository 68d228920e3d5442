/*
 * A user-painted, double-buffered control that records whether the mouse is over it and repaints
 * on each change, so its look follows the pointer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Configurator.UI.Components
{
	/// <summary>
	/// The close glyph of a WindowHeader: a small cross that is framed while the mouse is over it.
	/// </summary>
	public class WindowHeaderButton : Control
	{
		/// <summary>
		/// True between MouseEnter and MouseLeave; OnPaint reads it to choose the frame and the pen
		/// colour.
		/// </summary>
		private bool m_bHot;

		public WindowHeaderButton()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer |
				ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
			// Not selectable, so clicking it does not take focus away from other controls.
			SetStyle(ControlStyles.Selectable, false);
			Cursor = Cursors.Hand;
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			m_bHot = true;
			Invalidate();
			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			m_bHot = false;
			Invalidate();
			base.OnMouseLeave(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// Width - 1 and Height - 1 keep the right and bottom edges of the frame inside the
			// control; the cross is inset 4 pixels from each side.
			Rectangle r = new Rectangle(0, 0, Width - 1, Height - 1);
			if (m_bHot)
			{
				e.Graphics.FillRectangle(SystemBrushes.ControlLightLight, r);
				e.Graphics.DrawRectangle(SystemPens.ControlDark, r);
			}
			// Out of hover the cross takes ControlLightLight, the same colour as the hover fill,
			// and on hover it turns dark against that fill.
			using (Pen pen = new Pen(m_bHot ? SystemColors.ControlText : SystemColors.ControlLightLight, 2))
			{
				e.Graphics.DrawLine(pen, 4, 4, Width - 5, Height - 5);
				e.Graphics.DrawLine(pen, Width - 5, 4, 4, Height - 5);
			}
			base.OnPaint(e);
		}
	}
}
