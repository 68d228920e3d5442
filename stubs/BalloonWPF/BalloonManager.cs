// Stand-in for the outside library "BalloonWPF": a WinForms hover balloon with the members the configuration tree calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BalloonWPF
{
    /// <summary>
    /// Collects the lines of a balloon (images, separators, "label: value" properties, texts) and
    /// shows them in a borderless window next to the mouse pointer.
    /// </summary>
    public class BalloonManager
    {
        private const int Margin = 6;
        private const int Gap = 8;

        private readonly List<object> m_Lines = new List<object>();
        private BalloonWindow m_Window;

        private sealed class Separator { }

        public bool HasContent
        {
            get { return m_Lines.Count > 0; }
        }

        public void Clear()
        {
            m_Lines.Clear();
        }

        public void AddImage(Image image)
        {
            if (image != null)
                m_Lines.Add(image);
        }

        public void AddSeparator()
        {
            m_Lines.Add(new Separator());
        }

        public void AddProperty(string label, string value)
        {
            m_Lines.Add(new KeyValuePair<string, string>(label ?? string.Empty, value ?? string.Empty));
        }

        public void AddText(string text)
        {
            m_Lines.Add(text ?? string.Empty);
        }

        public void Hide()
        {
            if (m_Window != null)
                m_Window.Hide();
        }

        /// <summary>
        /// Shows the balloon below and to the right of the pointer, so the control under the
        /// pointer keeps its mouse events.
        /// </summary>
        public void ShowAtMouse()
        {
            if (m_Window == null || m_Window.IsDisposed)
                m_Window = new BalloonWindow(this);
            Point cursor = Cursor.Position;
            m_Window.Size = Measure(m_Window.Font);
            m_Window.Location = new Point(cursor.X + 12, cursor.Y + 20);
            m_Window.Invalidate();
            m_Window.Show();
        }

        private int LabelWidth(Font font)
        {
            int width = 0;
            foreach (object line in m_Lines)
                if (line is KeyValuePair<string, string>)
                    width = Math.Max(width, TextRenderer.MeasureText(((KeyValuePair<string, string>)line).Key + ":", font).Width);
            return width;
        }

        private Size Measure(Font font)
        {
            int labelWidth = LabelWidth(font);
            int width = 0, height = Margin;
            foreach (object line in m_Lines)
            {
                Size size = LineSize(line, font, labelWidth);
                width = Math.Max(width, size.Width);
                height += size.Height;
            }
            return new Size(width + 2 * Margin, height + Margin);
        }

        private static Size LineSize(object line, Font font, int labelWidth)
        {
            if (line is Image)
                return ((Image)line).Size;
            if (line is Separator)
                return new Size(0, Gap);
            if (line is KeyValuePair<string, string>)
            {
                Size value = TextRenderer.MeasureText(((KeyValuePair<string, string>)line).Value, font);
                return new Size(labelWidth + Gap + value.Width, value.Height);
            }
            return TextRenderer.MeasureText((string)line, font);
        }

        private void Paint(Graphics g, Font font, int width)
        {
            int labelWidth = LabelWidth(font);
            int y = Margin;
            foreach (object line in m_Lines)
            {
                Size size = LineSize(line, font, labelWidth);
                if (line is Image)
                    g.DrawImage((Image)line, Margin, y, size.Width, size.Height);
                else if (line is Separator)
                    g.DrawLine(SystemPens.ControlDark, Margin, y + Gap / 2, width - Margin, y + Gap / 2);
                else if (line is KeyValuePair<string, string>)
                {
                    var property = (KeyValuePair<string, string>)line;
                    TextRenderer.DrawText(g, property.Key + ":", font, new Point(Margin, y), SystemColors.GrayText);
                    TextRenderer.DrawText(g, property.Value, font, new Point(Margin + labelWidth + Gap, y), SystemColors.InfoText);
                }
                else
                    TextRenderer.DrawText(g, (string)line, font, new Point(Margin, y), SystemColors.InfoText);
                y += size.Height;
            }
        }

        private sealed class BalloonWindow : Form
        {
            private readonly BalloonManager m_Owner;

            public BalloonWindow(BalloonManager owner)
            {
                m_Owner = owner;
                FormBorderStyle = FormBorderStyle.None;
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.Manual;
                TopMost = true;
                BackColor = SystemColors.Info;
                DoubleBuffered = true;
            }

            protected override bool ShowWithoutActivation
            {
                get { return true; }
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                m_Owner.Paint(e.Graphics, Font, ClientSize.Width);
                e.Graphics.DrawRectangle(SystemPens.InfoText, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
            }
        }
    }
}
