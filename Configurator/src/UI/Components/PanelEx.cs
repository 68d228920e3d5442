/*
 * Draws a one-pixel border around the panel in a settable colour. The padding of one keeps docked
 * children off the border, and setting the colour repaints at once.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Configurator.UI.Components
{
	/// <summary>
	/// A panel with a one-pixel border drawn in BorderColor.
	/// </summary>
	public class PanelEx : Panel
	{
		private Color m_BorderColor = SystemColors.ControlDark;

		public PanelEx()
		{
			DoubleBuffered = true;
			ResizeRedraw = true;
			Padding = new Padding(1);
		}

		public Color BorderColor
		{
			get { return m_BorderColor; }
			set { m_BorderColor = value; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			using (Pen pen = new Pen(m_BorderColor))
			{
				// One is taken from width and height because DrawRectangle's far edges fall on
				// those coordinates, so the last pixel row and column get the line.
				e.Graphics.DrawRectangle(pen, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
			}
		}
	}
}
