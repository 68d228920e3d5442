using System;
using System.Drawing;
using System.Windows.Forms;
using Configurator.Configuration.Components.DesignEditor;

namespace Configurator.Configuration.Design
{
    /// <summary>
    /// The design-time control of a scroll box: a vertically scrolling panel. The selection
    /// overlay lies over the design surface, so it hands the panel the wheel and the clicks on its
    /// scroll bar.
    /// </summary>
    public class ScrollPanel : Panel
    {
        private const int ScrollStep = 20;

        private SelectionUIOverlay _trackingOverlay;

        /// <summary>
        /// Raised when the panel scrolls; AutoScrollPosition then holds the new offset.
        /// </summary>
        public event EventHandler ScrollingChanged;

        public bool Selected { get; set; }

        public void OnWheelMove(MouseEventArgs e, SelectionUIOverlay overlay)
        {
            ScrollTo(-AutoScrollPosition.Y - e.Delta * ScrollStep / SystemInformation.MouseWheelScrollDelta);
            overlay.Invalidate();
        }

        /// <summary>
        /// Acts on a click given in screen coordinates: the arrows of the vertical scroll bar move
        /// by a step, the track moves the thumb to the pointer and keeps following it until
        /// StopTracking (stopTracking tells the overlay to call it).
        /// </summary>
        public void ClickEmul(MouseEventArgs args, SelectionUIOverlay overlay, out bool stopTracking)
        {
            stopTracking = false;
            Point point = PointToClient(args.Location);
            if (!VerticalScroll.Visible || point.X < ClientSize.Width)
                return;

            int arrowHeight = SystemInformation.VerticalScrollBarArrowHeight;
            if (point.Y < arrowHeight)
                ScrollTo(-AutoScrollPosition.Y - ScrollStep);
            else if (point.Y >= ClientSize.Height - arrowHeight)
                ScrollTo(-AutoScrollPosition.Y + ScrollStep);
            else
            {
                ScrollToTrackPoint(point.Y);
                StopTracking();
                _trackingOverlay = overlay;
                overlay.MouseMove += Overlay_MouseMove;
                stopTracking = true;
            }
            overlay.Invalidate();
        }

        public void StopTracking()
        {
            if (_trackingOverlay == null)
                return;
            _trackingOverlay.MouseMove -= Overlay_MouseMove;
            _trackingOverlay = null;
        }

        /// <summary>
        /// Recomputes the scroll range after children moved, and reports the offset.
        /// </summary>
        public void UpdateScroll()
        {
            PerformLayout();
            OnScrollingChanged();
        }

        /// <summary>
        /// Scrolls the child control named by the element id into view.
        /// </summary>
        public void BringControlToView(string id)
        {
            Control control = Controls[id];
            if (control == null)
                return;
            ScrollControlIntoView(control);
            OnScrollingChanged();
        }

        private void Overlay_MouseMove(object sender, MouseEventArgs e)
        {
            ScrollToTrackPoint(PointToClient(_trackingOverlay.PointToScreen(e.Location)).Y);
            _trackingOverlay.Invalidate();
        }

        private void ScrollToTrackPoint(int y)
        {
            int arrowHeight = SystemInformation.VerticalScrollBarArrowHeight;
            int trackLength = Math.Max(1, ClientSize.Height - 2 * arrowHeight);
            ScrollTo((y - arrowHeight) * MaxScroll / trackLength);
        }

        private int MaxScroll
        {
            get { return Math.Max(0, DisplayRectangle.Height - ClientSize.Height); }
        }

        private void ScrollTo(int y)
        {
            AutoScrollPosition = new Point(-AutoScrollPosition.X, Math.Max(0, Math.Min(MaxScroll, y)));
            OnScrollingChanged();
        }

        private void OnScrollingChanged()
        {
            if (ScrollingChanged != null)
                ScrollingChanged(this, EventArgs.Empty);
        }
    }
}
