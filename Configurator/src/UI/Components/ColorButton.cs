/*
 * A WinForms button that shows a color swatch instead of caller-set text or image. Setting
 * LegendColor paints a filled, black-outlined bitmap as the button image and reports the text as
 * changed. Resizing or changing LegendWidth re-assigns the color, which redraws the swatch.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Configurator.UI.Components
{
    class ColorButton : Button
    {
        Color _legendColor;
        [Browsable(true)]
        public Color LegendColor
        {
            get { return _legendColor; }
            set
            {
                _legendColor = value;
                // Height is the display area minus vertical margins and 2 pixels, but at least 1,
                // so a tiny button still yields a valid bitmap.
                Bitmap bmp = new Bitmap(LegendWidth, Math.Max(1, DisplayRectangle.Height - Margin.Vertical - 2));
                Graphics g = Graphics.FromImage(bmp);
                g.FillRectangle(new SolidBrush(_legendColor), 0, 0, bmp.Width, bmp.Height);
                g.DrawRectangle(Pens.Black, 0, 0, bmp.Width - 1, bmp.Height - 1);
                base.Image = bmp;
                OnTextChanged(EventArgs.Empty);
            }
        }
        protected override void OnResize(EventArgs e)
        {
            LegendColor = LegendColor;
            base.OnResize(e);
        }
        [Browsable(false)]
        public override string Text
        {
            // Each channel is two uppercase hex digits, so red 255, green 128, blue 0 reads
            // "#FF8000".
            get { return string.Format("#{0,2:X2}{1,2:X2}{2,2:X2}", LegendColor.R, LegendColor.G, LegendColor.B); }
            set { }
        }
        [Browsable(false)]
        public new Image Image
        {
            get { return base.Image; }
            set { }
        }
        int _legendWidth = 20;
        [Browsable(true)]
        public int LegendWidth
        {
            get { return _legendWidth; }
            set { _legendWidth = value; LegendColor = LegendColor; }
        }
    }
}
