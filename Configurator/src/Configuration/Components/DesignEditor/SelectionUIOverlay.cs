/*
 * Draws and drives the editing frame of a form designer: a transparent control laid over a design
 * container, which paints a snapshot of that container and then draws hatched frames and handles
 * around the selected child controls. Mouse input either picks controls (click, Shift or Ctrl
 * click, rubber-band drag) or starts a track that moves or resizes one rectangle,
 * m_selectionRectangle, which belongs to the main selection. InvalidateEx turns each change of
 * that rectangle into SetBounds calls on the main selection and the same offsets on every other
 * selected control. During a move, dragging over a tab page or scroll panel reparents the
 * selection, and releasing outside the overlay restores the saved bounds and parents. StartTrack,
 * Track and StopTrack run in that order, and ControlContainer must be set before the overlay gets
 * a parent or is created.
 */
using Configurator.Configuration.Design;
using Configurator.Configuration.FormElements.Resize;
using Configurator.UI.Forms;
using Configurator.UI.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace Configurator.Configuration.Components.DesignEditor
{
    /// <summary>
    /// The control that draws bounding rectangle with handles,
    /// allows resizing of control elements
    /// </summary>
    public sealed class SelectionUIOverlay : Control
    {
        /// <summary>
        /// Carries the controls that a bounds or parent change was applied to; the array reference
        /// is stored and returned as given.
        /// </summary>
        public class ControlsChangedEventArgs : EventArgs
        {
            private readonly Control[] m_controls;

            public ControlsChangedEventArgs(Control[] controls)
            {
                m_controls = controls;
            }

            public Control[] Controls
            {
                get
                {
                    return m_controls;
                }
            }
        }

        #region Events

        /// <summary>
        /// Shared signature of ControlsBoundsChanged and ControlsParentChanged, which are raised
        /// once a track or a keyboard nudge has been applied.
        /// </summary>
        public delegate void ControlsChangedEventHandler(object sender, ControlsChangedEventArgs e);

        /// <summary>
        /// Raised by StopTrack when the frame changed and no parent change was reported, and by
        /// each MoveSelection method after a one-pixel nudge.
        /// </summary>
        public event ControlsChangedEventHandler ControlsBoundsChanged;
        /// <summary>
        /// Raised by StopTrack with only the controls that OnMouseMove moved into a new parent
        /// during the last move.
        /// </summary>
        public event ControlsChangedEventHandler ControlsParentChanged;
        public event EventHandler SelectionChanged;
        public event EventHandler SelectionEnded;
        public event ControlEventHandler ControlDoubleClick;
        /// <summary>
        /// Raised from SetCursor while a move is dragged outside the overlay; a handler may replace
        /// the cursor shown, which starts as the "No" cursor.
        /// </summary>
        public event EventHandler<ControlsTrackingEventArgs> TrackOver;
        /// <summary>
        /// Receives the deepest control under the cursor when a track ends, which can be a control
        /// outside the overlay.
        /// </summary>
        public event ControlEventHandler TrackEnded;

        #endregion Events

        #region Fields

        /// <summary>
        /// Pixels the pointer must travel on either axis, after a selection change, before a track
        /// starts changing the rectangle.
        /// </summary>
        const int StickingDelta = 8;
        /// <summary>
        /// Set by every selection change and cleared by Track once the pointer passes
        /// StickingDelta, so the click that selects a control does not also shift it by a pixel or
        /// two.
        /// </summary>
        bool _sticking;
        /// <summary>
        /// Side of the square at the top-left of a TabControl or ScrollPanel selection that serves
        /// as the move grip, because clicks elsewhere on these go to tabs or panel content.
        /// </summary>
        const int TabControlMoveSize = 25;
        const int ScrollBoxMoveSize = 25;
        /// <summary>
        /// Side of each handle square; handles sit this far outside the control, and GetHandleMask
        /// drops the edge-middle handles when a side is not longer than three of them.
        /// </summary>
        const int HandleSize = 6;

        ControlContainer m_controlContainer;
        /// <summary>
        /// The control that m_selectionRectangle mirrors and that a track moves directly; it may be
        /// the container itself, which ClearSelection and RemoveFromSelection do not put in the
        /// list.
        /// </summary>
        Control m_mainSelection;
        /// <summary>
        /// Parent of the main selection when a track starts; StopTrack compares it with the current
        /// parent to tell a reparent from a plain move.
        /// </summary>
        Control m_lastParent;
        /// <summary>
        /// Controls that the latest drop-target change in OnMouseMove put into a new parent,
        /// reported through ControlsParentChanged.
        /// </summary>
        Control[] m_parentChangedControls;
        /// <summary>
        /// Newest first: AddToSelection inserts at index 0, and clears the list when the new
        /// control's parent differs from the main selection's, so added controls stay siblings.
        /// </summary>
        readonly List<Control> m_selectedControls = new List<Control>();
        /// <summary>
        /// True between BeginSelection and EndSelection while a rubber band is drawn.
        /// </summary>
        bool m_bSelection;
        /// <summary>
        /// Where the rubber band began, in overlay client coordinates.
        /// </summary>
        Point m_selectionStartPoint;
        /// <summary>
        /// Bounds of the main selection in overlay client coordinates; Track edits it and
        /// InvalidateEx pushes it back onto the controls.
        /// </summary>
        Rectangle m_selectionRectangle = new Rectangle();
        SizeMode m_sizeMode;
        /// <summary>
        /// Lower limit Track enforces on the rectangle: 120 by 30 for the container, the control's
        /// MinimumSize for sizable controls, left as it was for tab controls and scroll panels.
        /// </summary>
        Size m_sizeMin = Size.Empty;
        bool m_bTracking;
        bool m_bDragging;
        /// <summary>
        /// What StartTrack hit on the main frame; Middle means the whole selection moves instead of
        /// resizing.
        /// </summary>
        TrackerHit m_clickedHandle = TrackerHit.Nothing;
        /// <summary>
        /// Which edge follows the pointer on each axis: 0 for left or top, 1 for right or bottom, 8
        /// for neither; StartTrack sets both for every handle.
        /// </summary>
        int m_px = -1;
        int m_py = -1;
        /// <summary>
        /// Distance from the grab point to the edge that follows the pointer, so that edge keeps
        /// its offset from the cursor while tracking.
        /// </summary>
        int m_xDiff;
        int m_yDiff;
        /// <summary>
        /// Rectangle at the start of a track; moves restore its size each step and StopTrack
        /// compares against it to decide whether bounds changed.
        /// </summary>
        Rectangle m_saveRectangle;
        readonly Pen m_selectionPen = new Pen(Color.Black);
        /// <summary>
        /// Hatch over a background with zero alpha, so the frame band lets the container snapshot
        /// show through.
        /// </summary>
        readonly HatchBrush m_hatchBrush = new HatchBrush(HatchStyle.Percent20, Color.Black, Color.FromArgb(0));
        /// <summary>
        /// Indexed by hit value: 0 to 7 follow the m_handles order, 8 is the move cursor and 9 is
        /// shown while a move is outside the overlay.
        /// </summary>
        readonly Cursor[] m_cursors = new Cursor[11];
        /// <summary>
        /// Index i is bit i in handle masks and handle i in GetHandleRect, and HitTest casts i to
        /// TrackerHit, so the TrackerHit handle values must keep this order.
        /// </summary>
        readonly HandlePosition[] m_handles =
        {
            // TL, TR, BR, BL
            HandlePosition.Left | HandlePosition.Top,
            HandlePosition.Right | HandlePosition.Top,
            HandlePosition.Right | HandlePosition.Bottom,
            HandlePosition.Left | HandlePosition.Bottom,
            // T, R, B, L
            HandlePosition.Top,
            HandlePosition.Right,
            HandlePosition.Bottom,
            HandlePosition.Left
        };
        /// <summary>
        /// Bounds and parent of every selected control captured by StartTrack, in list order, so
        /// CancelTracking can put each back by index.
        /// </summary>
        private Rectangle[] _initialBounds;
        private Control[] _initialParents;
        #endregion Fields

        /// <summary>
        /// User-painted, transparent and double-buffered so the overlay can repaint the container
        /// snapshot and frames on every mouse move without flicker.
        /// </summary>
        public SelectionUIOverlay()
        {
            Name = "SelectionUIOverlay";
            AllowDrop = true;
            SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer, true);

            BackColor = Color.Transparent;

            InitCursors();

            // Lets a drag that comes back over the designer be cancelled.
            QueryContinueDrag += SelectionUIOverlay_QueryContinueDrag;
        }

        /// <summary>
        /// Passes the wheel on only when exactly one control is selected and it is a ScrollPanel;
        /// other selections ignore the wheel.
        /// </summary>
        public void SelectionUIOverlay_MouseWheel(object sender, MouseEventArgs e)
        {
            if (m_selectedControls.Count == 1 && m_selectedControls[0] is ScrollPanel)
                ((ScrollPanel)m_selectedControls[0]).OnWheelMove(e, this);
        }

        /// <summary>
        /// Shifts the cursor back by the grab offset; when that point lies inside the container the
        /// drag is cancelled and the selected controls, hidden during the drag, are shown again.
        /// </summary>
        void SelectionUIOverlay_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            var point = Control.MousePosition;
            point.X -= m_xDiff;
            point.Y -= m_yDiff;
            if (m_controlContainer.ClientRectangle.Contains(
                m_controlContainer.PointToClient(point)))
            {
                e.Action = DragAction.Cancel;
                m_bDragging = false;
                foreach (var control in SelectedControls)
                    control.Visible = true;
            }
        }

        /// <summary>
        /// Corner handles share diagonal cursors in opposite pairs (top-left with bottom-right,
        /// top-right with bottom-left); top and bottom share the vertical cursor, left and right
        /// the horizontal one.
        /// </summary>
        void InitCursors()
        {
            m_cursors[0] = Cursors.SizeNWSE;
            m_cursors[1] = Cursors.SizeNESW;
            m_cursors[2] = m_cursors[0];
            m_cursors[3] = m_cursors[1];
            m_cursors[4] = Cursors.SizeNS;
            m_cursors[5] = Cursors.SizeWE;
            m_cursors[6] = m_cursors[4];
            m_cursors[7] = m_cursors[5];
            m_cursors[8] = Cursors.SizeAll;
            m_cursors[9] = Cursors.No;
            m_cursors[10] = Cursors.PanSW;
        }

        #region Properties

        public ControlContainer ControlContainer
        {
            get
            {
                return m_controlContainer;
            }
            set
            {
                m_controlContainer = value;
            }
        }

        /// <summary>
        /// Setting picks the size mode from the control's kind and resyncs the selection rectangle
        /// to its bounds; a null value keeps the previous mode and minimum size.
        /// </summary>
        public Control MainSelection
        {
            get
            {
                return m_mainSelection;
            }
            set
            {
                m_mainSelection = value;
                if (m_mainSelection == m_controlContainer)
                {
                    Cursor = Cursors.Arrow;
                    SizeMode = SizeMode.Fixed;
                    m_sizeMin = new Size(120, 30);
                }
                else if (m_mainSelection is TabControl || m_mainSelection is ScrollPanel)
                {
                    SizeMode = SizeMode.TabControl;
                }
                else if (value != null)
                {
                    SizeMode = SizeMode.Sizable;
                    m_sizeMin = value.MinimumSize;
                }

                m_selectionRectangle = GetControlRectangle(value);
            }
        }

        /// <summary>
        /// Returns a copy, so callers can loop over it while RemoveFromSelection or AddToSelection
        /// change the list.
        /// </summary>
        public Control[] SelectedControls
        {
            get
            {
                return m_selectedControls.ToArray();
            }
        }

        /// <summary>
        /// Applies to whichever frame HitTest checks, though it is chosen for the main selection by
        /// the MainSelection setter.
        /// </summary>
        public SizeMode SizeMode
        {
            get { return m_sizeMode; }
            set { m_sizeMode = value; }
        }

        #endregion Properties

        /// <summary>
        /// When false, DrawSelectionRectangle draws nothing; set false while a move is outside the
        /// overlay.
        /// </summary>
        private bool _selectionFrameVisible = true;

        #region Methods

        /// <summary>
        /// Adds a control and makes it the main selection. The list is cleared first when the
        /// control's parent differs from the main selection's or when the container is the main
        /// selection, so a control never joins a selection of non-siblings or of the container.
        /// Adding a control already in the list only makes it main. Raises SelectionChanged each
        /// time.
        /// </summary>
        public void AddToSelection(Control ctrl)
        {
            _sticking = true;
            if (m_mainSelection != null && ctrl.Parent != MainSelection.Parent)
            {
                m_selectedControls.Clear();
            }
            if (m_mainSelection == m_controlContainer)
                m_selectedControls.Clear();
            if (!m_selectedControls.Contains(ctrl))
            {
                m_selectedControls.Insert(0, ctrl);
            }
            MainSelection = ctrl;
            if (ctrl is ScrollPanel)
            {
                ((ScrollPanel)ctrl).Selected = true;
            }
            OnSelectionChanged();
        }

        /// <summary>
        /// Removes a control; if it was main, the newest remaining control becomes main, or the
        /// container when none is left. Removing a control not in the list still resets sticking
        /// and raises SelectionChanged.
        /// </summary>
        public void RemoveFromSelection(Control ctrl)
        {
            _sticking = true;
            if (m_selectedControls.Contains(ctrl))
            {
                m_selectedControls.Remove(ctrl);
            }
            if (m_mainSelection == ctrl)
            {
                if (m_selectedControls.Count > 0)
                    MainSelection = m_selectedControls[0];
                else
                    MainSelection = m_controlContainer;
            }
            if (ctrl is ScrollPanel)
            {
                ((ScrollPanel)ctrl).Selected = false;
            }
            OnSelectionChanged();
        }

        /// <summary>
        /// Clears the Selected flag of scroll panels before emptying the list, then makes the
        /// container main without adding it to the list.
        /// </summary>
        public void ClearSelection()
        {
            _sticking = true;
            foreach (var control in m_selectedControls.Where(p => p is ScrollPanel))
            {
                ((ScrollPanel)control).Selected = false;
            }
            m_selectedControls.Clear();
            MainSelection = m_controlContainer;
            OnSelectionChanged();
        }

        public bool IsSelected(Control ctrl)
        {
            return m_selectedControls.Contains(ctrl);
        }

        /// <summary>
        /// Records where the rubber band starts; EndSelection uses this point.
        /// </summary>
        void BeginSelection()
        {
            m_bSelection = true;
            m_selectionStartPoint = PointToClient(Control.MousePosition);
        }

        /// <summary>
        /// Selects every control whose bounds overlap the band, searching only one container level:
        /// the selected tab page or scroll panel under the band's start, otherwise the container's
        /// direct children. The first AddToSelection clears the list because the container is main
        /// at that point, so the band replaces the selection and the last hit control becomes main.
        /// </summary>
        void EndSelection()
        {
            if (m_bSelection)
            {
                m_bSelection = false;
                // The start point is converted into container coordinates to find which top-level
                // child the band began on.
                var point = m_controlContainer.PointToClient(PointToScreen(m_selectionStartPoint));
                var control = m_controlContainer.GetChildAtPoint(point);
                // A band starting over a TabControl is compared with the controls of its visible
                // tab, in tab page coordinates.
                if (control is TabControl && (control as TabControl).SelectedTab != null)
                {
                    var tabControl = control as TabControl;
                    point = tabControl.SelectedTab.PointToClient(PointToScreen(m_selectionStartPoint));
                    var point2 = tabControl.SelectedTab.PointToClient(Control.MousePosition);
                    var selRect = RectangleFromPoints(point, point2);
                    foreach (Control each in tabControl.SelectedTab.Controls)
                    {
                        var rect = each.Bounds;
                        // Any overlap counts; a control does not need to lie fully inside the
                        // band.
                        if (rect.IntersectsWith(selRect))
                        {
                            AddToSelection(each);
                        }
                    }
                }

                else if (control is ScrollPanel)
                {
                    var scrollBox = control as ScrollPanel;
                    point = scrollBox.PointToClient(PointToScreen(m_selectionStartPoint));
                    var point2 = scrollBox.PointToClient(Control.MousePosition);
                    var selRect = RectangleFromPoints(point, point2);
                    foreach (Control each in scrollBox.Controls)
                    {
                        var rect = each.Bounds;
                        if (rect.IntersectsWith(selRect))
                        {
                            AddToSelection(each);
                        }
                    }
                }

                else
                {
                    // Band started on empty container area: compared with the container's direct
                    // children in container coordinates.
                    var point2 = m_controlContainer.PointToClient(Control.MousePosition);
                    var selRect = RectangleFromPoints(point, point2);
                    foreach (Control each in m_controlContainer.Controls)
                    {
                        var rect = each.Bounds;
                        if (rect.IntersectsWith(selRect))
                        {
                            AddToSelection(each);
                        }
                    }
                }

                // Raised even when the band hit no control.
                OnSelectionEnded();
            }

            Invalidate();
        }

        /// <summary>
        /// ComboBox and DateTimePicker heights are set through helpers rather than SetBounds, so
        /// position and width are set first with the current height and the wanted height is passed
        /// on; for other controls nothing is done.
        /// </summary>
        void AdjustControlHeight(Control ctrl, Rectangle rc)
        {
            if (ctrl is ComboBox)
            {
                ctrl.SetBounds(rc.Left, rc.Top, rc.Width, ctrl.Height);
                ElementSizeVaryingExt.AdjustComboBoxHeight((ComboBox)ctrl, rc.Height);
            }
            else if(ctrl is DateTimePicker)
            {
                ctrl.SetBounds(rc.Left, rc.Top, rc.Width, ctrl.Height);
                ElementSizeVaryingExt.HeightByFont((DateTimePicker)ctrl, rc.Height);
            }
        }

        /// <summary>
        /// Applies m_selectionRectangle to the controls. Other selected controls get the same
        /// change as the main one: with the main selection at (20,30) size 100x25 and the rectangle
        /// now at (25,30) size 110x25, each other control moves 5 right and grows 10 wider. Then
        /// the main selection takes the rectangle itself.
        /// </summary>
        public void InvalidateEx()
        {
            if (m_mainSelection != null)
            {
                // The rectangle is converted from overlay coordinates into the main selection's
                // parent coordinates, which is also the other controls' parent.
                Rectangle rect =
                    m_mainSelection.Parent.RectangleToClient(RectangleToScreen(m_selectionRectangle));

                foreach (Control ctrl in m_selectedControls)
                {
                    // Others are updated before the main selection because the offsets read its
                    // current location and size; after it moved they would be zero.
                    if (ctrl != m_mainSelection)
                    {
                        // ComboBox: position and width set with the current height, then the
                        // height is changed by the same delta through the helper.
                        if (ctrl is ComboBox)
                        {
                            var oldHeight = ctrl.Height;
                            ctrl.SetBounds(
                                ctrl.Location.X + rect.Left - m_mainSelection.Location.X,
                                ctrl.Location.Y + rect.Top - m_mainSelection.Location.Y,
                                ctrl.Width + rect.Width - m_mainSelection.Width,
                                ctrl.Height);
                            ElementSizeVaryingExt.AdjustComboBoxHeight(ctrl as ComboBox, oldHeight + rect.Height - m_mainSelection.Height);
                        }
                        else if (ctrl is DateTimePicker)
                        {
                            // DateTimePicker: height goes through the font-based helper first,
                            // then SetBounds keeps that new height.
                            ElementSizeVaryingExt.HeightByFont(ctrl as DateTimePicker, ctrl.Height + rect.Height - m_mainSelection.Height);

                            ctrl.SetBounds(
                                ctrl.Location.X + rect.Left - m_mainSelection.Location.X,
                                ctrl.Location.Y + rect.Top - m_mainSelection.Location.Y,
                                ctrl.Width + rect.Width - m_mainSelection.Width,
                                ctrl.Height);
                        }
                        else
                            ctrl.SetBounds(
                                ctrl.Location.X + rect.Left - m_mainSelection.Location.X,
                                ctrl.Location.Y + rect.Top - m_mainSelection.Location.Y,
                                ctrl.Width + rect.Width - m_mainSelection.Width,
                                ctrl.Height + rect.Height - m_mainSelection.Height);
                    }
                }
                // The main selection goes last, with the same ComboBox and DateTimePicker height
                // handling.
                if (m_mainSelection is ComboBox)
                {
                    m_mainSelection.SetBounds(rect.Left, rect.Top, rect.Width, m_mainSelection.Height);
                    ElementSizeVaryingExt.AdjustComboBoxHeight((ComboBox)m_mainSelection, rect.Height);
                }
                else if(m_mainSelection is DateTimePicker)
                {
                    m_mainSelection.SetBounds(rect.Left, rect.Top, rect.Width, m_mainSelection.Height);
                    ElementSizeVaryingExt.HeightByFont((DateTimePicker)m_mainSelection, rect.Height);
                }
                else
                {
                    m_mainSelection.SetBounds(rect.Left, rect.Top, rect.Width, rect.Height);
                }
            }
            Invalidate();
        }

        #endregion Methods

        #region Events

        private void OnSelectionEnded()
        {
            if (SelectionEnded != null)
                SelectionEnded(this, EventArgs.Empty);
        }

        private void OnSelectionChanged()
        {
            if (SelectionChanged != null)
                SelectionChanged(this, EventArgs.Empty);
        }

        private void OnControlDoubleClick(Control control)
        {
            if (ControlDoubleClick != null)
                ControlDoubleClick(this, new ControlEventArgs(control));
        }

        /// <summary>
        /// The cursor is passed by reference so a TrackOver handler can replace it; without
        /// subscribers it stays as given.
        /// </summary>
        private void OnTrackOver(Control control, ref Cursor cursor)
        {
            if (TrackOver != null)
            {
                var args = new ControlsTrackingEventArgs(control, cursor);
                TrackOver(this, args);
                cursor = args.Cursor;
            }
        }

        private void OnTrackEnded(Control control)
        {
            if (TrackEnded != null)
                TrackEnded(this, new ControlEventArgs(control));
        }

        #endregion Events

        #region System.Windows.Forms.Control overrides

        /// <summary>
        /// The container is the first selection, so its frame shows once the overlay exists;
        /// m_controlContainer must already be set.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            m_selectionRectangle = GetFormRectangle();
            AddToSelection(m_controlContainer);
        }

        /// <summary>
        /// Moves the container from its old parent into the overlay's new parent, so overlay and
        /// container stay siblings and the overlay can lie over it.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);

            if (m_controlContainer.Parent != null)
            {
                m_controlContainer.Parent.Controls.Remove(m_controlContainer);
            }
            if (Parent != null)
            {
                Parent.Controls.Add(m_controlContainer);
            }
        }

        /// <summary>
        /// Only the left button ends a band or a track; StopTrack already ends control tracking, so
        /// StopControlTrack is called only when no track ran.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (e.Button == MouseButtons.Left)
            {
                EndSelection();
                if (m_bTracking)
                {
                    StopTrack();
                }
                else
                {
                    StopControlTrack();
                }
            }
        }

        /// <summary>
        /// Reports the deepest designable control under the cursor, which may be the container.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            OnControlDoubleClick(GetControlFromPoint(Control.MousePosition));
        }

        /// <summary>
        /// Left click: a hit on a selected control's frame wins over the control under the cursor,
        /// and decides between resize, move, deselect, tab handling and panel handling. Otherwise
        /// the control under the cursor is selected (added with Shift or Ctrl) and a band, tab or
        /// panel click, or a move starts.
        /// </summary>
        void OnLeftMouseButtonDown(MouseEventArgs args)
        {
            Point clientPoint = args.Location;
            // Rebuilt arguments carry screen coordinates; only OnScrollBoxLeftButtonDown receives
            // them, the other paths use clientPoint.
            Point screenPoint = PointToScreen(new Point(args.X, args.Y));
            args = new MouseEventArgs(args.Button, args.Clicks, screenPoint.X, screenPoint.Y, args.Delta);
            // Ends any track left over before the new click is handled.
            StopTrack();
            var mouseControl = GetControlFromPoint(PointToScreen(clientPoint));
            foreach (Control ctrl in SelectedControls)
            {
                TrackerHit hitControlSelectionHandle = HitTest(clientPoint, GetControlRectangle(ctrl), GetHandleMask(ctrl));
                // A middle hit is ignored when the cursor is over an unselected design element, so
                // clicking a child inside a selected control's frame selects the child instead of
                // moving the parent.
                if (!(mouseControl.Tag is DesignElement && !SelectedControls.Contains(mouseControl) && hitControlSelectionHandle == TrackerHit.Middle)
                    && hitControlSelectionHandle != TrackerHit.Nothing)
                {
                    MainSelection = ctrl;

                    // check for tracking
                    if (hitControlSelectionHandle != TrackerHit.Middle)
                    {
                        StartTrack(clientPoint);
                        return;
                    }
                    else
                    {
                        // Exact comparison: Shift alone deselects, Shift with other modifiers
                        // falls through.
                        if (ModifierKeys == Keys.Shift)
                        {
                            RemoveFromSelection(ctrl);
                            OnSelectionEnded();
                            return;
                        }
                        if (ctrl is TabControl)
                        {
                            OnTabControlLeftButtonDown((TabControl)ctrl, clientPoint);
                            return;
                        }
                        if (ctrl is Panel)
                        {
                            OnScrollBoxLeftButtonDown((ScrollPanel)ctrl, args);
                            return;
                        }
                        // start track
                        StartTrack(clientPoint);
                        return;
                    }
                }
            }

            // No selected frame was hit. Shift or Ctrl alone adds the control under the cursor;
            // otherwise the selection is replaced and the cursor updated at once.
            if (ModifierKeys == Keys.Shift || ModifierKeys == Keys.Control)
            {
                AddToSelection(mouseControl);
            }
            else
            {
                ClearSelection();
                AddToSelection(mouseControl);
                SetCursor();
            }
            OnSelectionEnded();

            // Clicking empty container area starts a rubber band instead of a move.
            if (mouseControl == m_controlContainer)
            {
                BeginSelection();
                return;
            }
            if (mouseControl is TabControl)
            {
                OnTabControlLeftButtonDown((TabControl)mouseControl, clientPoint);
                return;
            }
            if (mouseControl is Panel)
            {
                OnScrollBoxLeftButtonDown((ScrollPanel)mouseControl, args);
                return;
            }
            StartTrack(clientPoint);
        }

        /// <summary>
        /// Right click never starts a track: a hit on a selected frame only changes which control
        /// is main, a selected control under the cursor becomes main, and any other control becomes
        /// the only selection.
        /// </summary>
        void OnRightButtonDown(Point clickPoint)
        {
            StopTrack();

            foreach (Control ctrl in SelectedControls)
            {
                if (HitTest(clickPoint, GetControlRectangle(ctrl), GetHandleMask(ctrl)) != TrackerHit.Nothing)
                {
                    MainSelection = ctrl;
                    return;
                }
            }

            Control control = GetControlFromPoint(this.PointToScreen(clickPoint));
            if (IsSelected(control))
            {
                MainSelection = control;
                return;
            }
            ClearSelection();
            AddToSelection(control);
        }

        /// <summary>
        /// Click inside a selected TabControl: the top-left grip square moves it, the scroll arrows
        /// step the tab, a tab header switches or opens the tab menu, and any other point starts a
        /// band.
        /// </summary>
        void OnTabControlLeftButtonDown(TabControl tabControl, Point clickPoint)
        {
            var trackRectangle = new Rectangle(m_selectionRectangle.Left, m_selectionRectangle.Top, TabControlMoveSize, TabControlMoveSize);
            if (trackRectangle.Contains(clickPoint))
            {
                // start track
                StartTrack(clickPoint);
                return;
            }

            // Scroller arrows step one tab and stop at the first and last tab instead of wrapping.
            TabScrollerHit hit = TabScrollerHitTest(tabControl, clickPoint);
            if (hit == TabScrollerHit.Left)
            {
                if (tabControl.SelectedIndex - 1 >= 0)
                    tabControl.SelectedIndex = tabControl.SelectedIndex - 1;
            }
            else if (hit == TabScrollerHit.Right)
            {
                if (tabControl.SelectedIndex + 1 < tabControl.TabCount)
                    tabControl.SelectedIndex = tabControl.SelectedIndex + 1;
            }
            else
            {
                // over tab ?
                int tabIndex = GetTabIndexFromPoint(tabControl, clickPoint);
                if (tabIndex >= 0)
                {
                    // Clicking the tab already shown opens a menu of all tabs, but only when there
                    // is more than one to choose from.
                    if (tabControl.SelectedIndex == tabIndex)
                    {
                        if (tabControl.TabCount > 1)
                        {
                            ShowTabSelectionMenu(tabControl, clickPoint);
                        }
                    }
                    else
                    {
                        tabControl.SelectedIndex = tabIndex;
                    }
                }
                else if (tabControl.TabCount > 0)
                {
                    BeginSelection();
                }
            }
        }

        /// <summary>
        /// Click inside a selected scroll panel: the top-left grip square moves it, any other click
        /// is passed to the panel, which may ask to be told when tracking stops.
        /// </summary>
        void OnScrollBoxLeftButtonDown(ScrollPanel scrollBox, MouseEventArgs args)
        {
            Point clickPoint = args.Location;
            // args holds screen coordinates here, so converting gives overlay client coordinates
            // for the grip test.
            var spoint = PointToClient(clickPoint);
            var trackingRectangle = new Rectangle(m_selectionRectangle.Left, m_selectionRectangle.Top, ScrollBoxMoveSize, ScrollBoxMoveSize);
            if (trackingRectangle.Contains(spoint))
            {
                StartTrack(spoint);
                return;
            }

            bool stopTracking;
            scrollBox.ClickEmul(args, this, out stopTracking);

            // The panel's StopTracking is called once at the next StopControlTrack and then
            // unsubscribed there.
            if (stopTracking)
                StopControlTrackingEvent += scrollBox.StopTracking;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Focus goes to the overlay's parent on every press, before the button is handled.
            Parent.Focus();

            if (e.Button == MouseButtons.Left)
            {
                OnLeftMouseButtonDown(e);
            }
            else if (e.Button == MouseButtons.Right)
            {
                OnRightButtonDown(e.Location);
            }

            // Repaints after every press, since selection, main frame or band may have changed.
            Invalidate();
        }

        /// <summary>
        /// Finds the deepest control under the point on the main form. The search starts at the
        /// form's child at the given point, then descends with GetChildAtPointSkip.None through
        /// each child under the current mouse position until none is left, and returns the last
        /// control found.
        /// </summary>
        static Control GetBottomControl(Point point)
        {
            Control parent = MainForm.Current.GetChildControlAtPoint(MainForm.Current.PointToClient(point));
            Control control = parent;
            while (control != null)
            {
                parent = control;
                control = parent.GetChildAtPoint(parent.PointToClient(Control.MousePosition), GetChildAtPointSkip.None);
            }
            return parent;
        }

        /// <summary>
        /// True when the deepest control under the cursor is this overlay, meaning the pointer is
        /// over the design surface and not over some other part of the form.
        /// </summary>
        bool IsMouseOver()
        {
            return GetBottomControl(Control.MousePosition) == this;
        }

        /// <summary>
        /// Updates the cursor, applies a running track and, during a move, reparents the selection
        /// into the tab page or scroll panel under the pointer; a running band is repainted.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var clientPoint = new Point(e.X, e.Y);

            // SetCursor returns false when no handle or frame is under the pointer, and the arrow
            // is shown.
            if (!SetCursor())
                Cursor = Cursors.Arrow;

            if (m_bTracking)
            {
                Track(clientPoint);

                // Selected controls are excluded from the search so a moved control cannot become
                // its own drop target.
                var containerControl = FindContainerRecursive(PointToScreen(clientPoint), m_controlContainer, SelectedControls);
                // Reparent only when the target is not a selected control or a page of a selected
                // TabControl, and is neither the main selection nor its current parent.
                if (!SelectedControls.Any(c => containerControl is TabPage ? c == containerControl.Parent : c == containerControl) &&
                    containerControl != m_mainSelection && containerControl != m_mainSelection.Parent)
                {
                    var affected = new List<Control>();
                    foreach (Control each in SelectedControls)
                    {
                        // TabControls keep their parent during a drag.
                        if (each is TabControl)
                            continue;
                        // With Shift held inside a ScrollPanel the control stays in the panel, and
                        // its left edge is limited to the panel's width.
                        if (each.Parent is ScrollPanel && ModifierKeys == Keys.Shift)
                        {
                            if (each.Left > each.Parent.Width)
                                each.Left = each.Parent.Width;
                        }
                        else if (!each.Contains(containerControl))
                        {
                            // The location is converted through screen coordinates so the control
                            // keeps its position on screen in the new parent.
                            each.Location = containerControl.PointToClient(each.Parent.PointToScreen(each.Location));
                            // Keeps the first parent recorded, so StopTrack compares against the
                            // parent from before the whole move.
                            if (m_lastParent == null)
                                m_lastParent = m_mainSelection.Parent;

                            each.Parent = containerControl;

                            affected.Add(each);
                        }
                    }
                    m_parentChangedControls = affected.ToArray();
                }
            }

            // seclection
            if (m_bSelection)
            {
                Invalidate();
            }
        }

        /// <summary>
        /// Leaving the overlay ends any track and band, as if the button were released at the edge.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            StopTrack();
            EndSelection();
            Invalidate();
        }

        /// <summary>
        /// Paints a snapshot of the container rendered through PrintWindow at the container's
        /// position, then the frames and the band on top.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics gs = e.Graphics;

            // The bitmap is as large as the container and drawn at its rectangle in overlay
            // coordinates.
            var printControl = new Bitmap(m_controlContainer.Width, m_controlContainer.Height);
            Graphics g = Graphics.FromImage(printControl);
            IntPtr dc1 = g.GetHdc();

            Win32.PrintWindow(m_controlContainer.Handle, dc1, 0);

            g.ReleaseHdc(dc1);
            var formRect = GetFormRectangle();
            gs.DrawImage(printControl, formRect.Left, formRect.Top);

            printControl.Dispose();
            g.Dispose();

            // Frames are hidden while a drag is running; other selected frames are drawn first and
            // the main frame last, so its white handles sit on top.
            if (!m_bDragging)
            {
                foreach (var ctrl in SelectedControls)
                {
                    if (ctrl != MainSelection)
                    {
                        DrawSelectionRectangle(gs, GetControlRectangle(ctrl), false, GetHandleMask(ctrl));
                    }
                }
                DrawSelectionRectangle(gs, GetControlRectangle(MainSelection), true, GetHandleMask(MainSelection));
            }

            // selection
            if (m_bSelection)
            {
                // The band runs from its start point to the current cursor, normalised by
                // RectangleFromPoints.
                Point point = Control.MousePosition;
                point = PointToClient(point);

                Rectangle rect = RectangleFromPoints(m_selectionStartPoint, point);
                gs.DrawRectangle(m_selectionPen, rect);
            }


        }

        #endregion System.Windows.Forms.Control overrides

        /// <summary>
        /// Keyboard nudges move the frame by one pixel and apply it to all selected controls;
        /// nothing happens when nothing or the container is main, or the main selection is docked.
        /// </summary>
        public void MoveSelectionLeft()
        {
            if (MainSelection == null || MainSelection == m_controlContainer || MainSelection.Dock != DockStyle.None)
                return;
            m_selectionRectangle = new Rectangle(m_selectionRectangle.X - 1, m_selectionRectangle.Y, m_selectionRectangle.Width, m_selectionRectangle.Height);

            InvalidateEx();

            if (ControlsBoundsChanged != null)
                ControlsBoundsChanged(this, new ControlsChangedEventArgs(SelectedControls));
        }

        public void MoveSelectionRight()
        {
            if (MainSelection == null || MainSelection == m_controlContainer || MainSelection.Dock != DockStyle.None)
                return;
            m_selectionRectangle = new Rectangle(m_selectionRectangle.X + 1, m_selectionRectangle.Y, m_selectionRectangle.Width, m_selectionRectangle.Height);

            InvalidateEx();

            if (ControlsBoundsChanged != null)
                ControlsBoundsChanged(this, new ControlsChangedEventArgs(SelectedControls));
        }

        public void MoveSelectionUp()
        {
            if (MainSelection == null || MainSelection == m_controlContainer || MainSelection.Dock != DockStyle.None)
                return;
            m_selectionRectangle = new Rectangle(m_selectionRectangle.X, m_selectionRectangle.Y - 1, m_selectionRectangle.Width, m_selectionRectangle.Height);

            InvalidateEx();

            if (ControlsBoundsChanged != null)
                ControlsBoundsChanged(this, new ControlsChangedEventArgs(SelectedControls));
        }

        public void MoveSelectionDown()
        {
            if (MainSelection == null || MainSelection == m_controlContainer || MainSelection.Dock != DockStyle.None)
                return;
            m_selectionRectangle = new Rectangle(m_selectionRectangle.X, m_selectionRectangle.Y + 1, m_selectionRectangle.Width, m_selectionRectangle.Height);

            InvalidateEx();

            if (ControlsBoundsChanged != null)
                ControlsBoundsChanged(this, new ControlsChangedEventArgs(SelectedControls));
        }

        /// <summary>
        /// Builds a rectangle with positive size from two corners in any order: (50,10) and (20,40)
        /// give X 20, Y 10, width 30, height 30.
        /// </summary>
        static Rectangle RectangleFromPoints(Point p1, Point p2)
        {
            Rectangle res = new Rectangle();

            if (p1.X < p2.X)
            {
                res.X = p1.X;
                res.Width = p2.X - p1.X;
            }
            else
            {
                res.X = p2.X;
                res.Width = p1.X - p2.X;
            }

            if (p1.Y < p2.Y)
            {
                res.Y = p1.Y;
                res.Height = p2.Y - p1.Y;
            }
            else
            {
                res.Y = p2.Y;
                res.Height = p1.Y - p2.Y;
            }

            return res;
        }

        Rectangle GetFormRectangle()
        {
            return GetControlRectangle(m_controlContainer);
        }

        /// <summary>
        /// Converts a control's bounds through screen coordinates into overlay client coordinates;
        /// a control without a parent gives an empty rectangle.
        /// </summary>
        Rectangle GetControlRectangle(Control ctrl)
        {
            if (ctrl.Parent != null)
            {
                return RectangleToClient(ctrl.Parent.RectangleToScreen(ctrl.Bounds));
            }
            return Rectangle.Empty;
        }

        /// <summary>
        /// Descends from the container to the deepest control under the point. A TabControl is
        /// entered through its visible page's children, so a TabPage itself is never returned; a
        /// ControlWithHeader or a TabControl without a selected page ends the search as one
        /// element. With no child found, the container is returned.
        /// </summary>
        Control GetControlFromPoint(Point screenPoint)
        {
            Control control = m_controlContainer;
            Control parent = null;
            while (control != null)
            {
                parent = control;
                if (control is TabControl)
                {
                    if (((TabControl)control).SelectedTab == null)
                        break;
                    TabPage page = ((TabControl)control).SelectedTab;
                    control = page.GetChildAtPoint(page.PointToClient(screenPoint));
                }
                else if (control is ControlWithHeader)
                    break;
                else
                    control = control.GetChildAtPoint(control.PointToClient(screenPoint));
            }
            return parent;
        }

        /// <summary>
        /// Finds the native up-down control a TabControl shows when its tabs overflow, and returns
        /// its rectangle in tab control client coordinates; empty when it does not exist or is
        /// hidden.
        /// </summary>
        static Rectangle GetTabScrollerRectangle(TabControl tabControl)
        {
            IntPtr hUpDown = Win32.FindWindowEx(tabControl.Handle, IntPtr.Zero, "msctls_updown32", null);
            if (hUpDown == IntPtr.Zero)
                return Rectangle.Empty;

            int dwStyle = Win32.GetWindowLong(hUpDown, Win32.GWL_STYLE);
            if ((dwStyle & Win32.WS_VISIBLE) == 0)
                return Rectangle.Empty;

            var rect = new Win32.RECT();
            Win32.GetWindowRect(hUpDown, ref rect);
            return tabControl.RectangleToClient(new Rectangle(rect.left, rect.top, rect.right - rect.left, rect.bottom - rect.top));
        }

        /// <summary>
        /// Draws a hatched band between the control's rectangle and the rectangle 5 pixels larger,
        /// then the handles in the mask. The main frame gets white handles, or gray ones where they
        /// cannot be dragged; other frames get black handles with a white outline.
        /// </summary>
        void DrawSelectionRectangle(Graphics gs, Rectangle selectionRectangle, bool primary, uint mask)
        {
            if (_selectionFrameVisible)
            {
                var brush1 = new SolidBrush(Color.Black);
                var brush2 = new SolidBrush(Color.White);
                var brush3 = new SolidBrush(Color.Gray);
                Rectangle fullRect = GetFullRectangle(selectionRectangle);

                // top
                gs.FillRectangle(m_hatchBrush, fullRect.Left, fullRect.Top, fullRect.Width, selectionRectangle.Top - fullRect.Top);
                // bottom
                gs.FillRectangle(m_hatchBrush, fullRect.Left, selectionRectangle.Bottom, fullRect.Width, fullRect.Bottom - selectionRectangle.Bottom);
                // left
                gs.FillRectangle(m_hatchBrush, fullRect.Left, selectionRectangle.Top, selectionRectangle.Left - fullRect.Left, selectionRectangle.Height);
                // right
                gs.FillRectangle(m_hatchBrush, selectionRectangle.Right, selectionRectangle.Top, fullRect.Right - selectionRectangle.Right, selectionRectangle.Height);

                // Marks the move grip of a tab control or scroll panel with the same hatch.
                if (primary && SizeMode == SizeMode.TabControl)
                {
                    gs.FillRectangle(m_hatchBrush, selectionRectangle.Left, selectionRectangle.Top, TabControlMoveSize, TabControlMoveSize);
                }

                for (int i = 0; i < 8; i++)
                {
                    if ((mask & (1 << i)) != 0)
                    {
                        var rc = GetHandleRect(i, selectionRectangle);
                        if (primary)
                        {
                            // Gray marks handles HitTest refuses: all of them in Fixed mode, and
                            // every one but right, bottom and bottom-right in
                            // SizableControlContainer mode.
                            if (SizeMode == SizeMode.Fixed
                                || SizeMode == SizeMode.SizableControlContainer && ((1 << i) & (1 << (int)TrackerHit.TopLeft | 1 << (int)TrackerHit.TopRight | 1 << (int)TrackerHit.BottomLeft
                                                                                            | 1 << (int)TrackerHit.Top | 1 << (int)TrackerHit.Left)) != 0)
                            {
                                gs.FillRectangle(brush3, rc);
                            }
                            else
                            {
                                gs.FillRectangle(brush2, rc);
                            }
                            var pen = new Pen(brush1, 1);
                            gs.DrawRectangle(pen, rc);
                        }
                        else
                        {
                            gs.FillRectangle(brush1, rc);
                            var pen = new Pen(brush2, 1);
                            gs.DrawRectangle(pen, rc);
                        }
                    }
                }
            }
        }
        #region Delegates
        /// <summary>
        /// Callback a ScrollPanel registers to hear that control tracking ended.
        /// </summary>
        delegate void StopControlTracking();
        #endregion

        #region Events
        /// <summary>
        /// One-shot list: StopControlTrack calls it and then removes every handler.
        /// </summary>
        event StopControlTracking StopControlTrackingEvent;

        #endregion

        /// <summary>
        /// Hides or shows the frames together with the selected controls themselves; a move outside
        /// the overlay hides both.
        /// </summary>
        private void SetSelectionVisibility(bool visible)
        {
            _selectionFrameVisible = visible;
            m_selectedControls.ForEach(control => control.Visible = visible);
        }

        #region Private methods

        /// <summary>
        /// Grows the rectangle by 5 pixels on every side; this outer band is the area where frames
        /// are drawn and hit-tested.
        /// </summary>
        static Rectangle GetFullRectangle(Rectangle selectionRectangle)
        {
            selectionRectangle.Inflate(new Size(5, 5));
            return selectionRectangle;
        }

        /// <summary>
        /// Sets the cursor for the pointer's position and returns true when it chose one. While
        /// tracking it always returns true and, only for moves, shows the move cursor over the
        /// overlay or hides the selection and asks TrackOver for a cursor outside it. Otherwise the
        /// first selected frame hit decides, with only non-negative hit values picking a cursor.
        /// </summary>
        bool SetCursor()
        {
            if (m_bTracking)
            {
                if (m_clickedHandle == TrackerHit.Middle)
                {
                    if (IsMouseOver())
                    {
                        SetSelectionVisibility(true);
                        Cursor = m_cursors[8];
                    }
                    else
                    {
                        SetSelectionVisibility(false);
                        var cursor = m_cursors[9];
                        OnTrackOver(GetBottomControl(Control.MousePosition), ref cursor);
                        Cursor = cursor;

                    }
                }
                return true;
            }

            Point point = PointToClient(Control.MousePosition);

            if (!ClientRectangle.Contains(point))
            {
                return false;
            }

            foreach (var ctrl in SelectedControls)
            {
                int ret = (int)HitTest(point, GetControlRectangle(ctrl), GetHandleMask(ctrl));
                if (ret >= 0)
                {
                    Cursor = m_cursors[ret];
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Corner handles are always included; top and bottom ones only when the width exceeds 18,
        /// left and right ones only when the height exceeds 18. A 100x16 text box gets corners plus
        /// top and bottom handles.
        /// </summary>
        static uint GetHandleMask(Control control)
        {
            var ret = 1u << (int)TrackerHit.TopLeft | 1u << (int)TrackerHit.TopRight | 1u << (int)TrackerHit.BottomRight | 1u << (int)TrackerHit.BottomLeft;
            if (control.Width - 3 * HandleSize > 0)
            {
                ret |= 1u << (int)TrackerHit.Top | 1u << (int)TrackerHit.Bottom;
            }
            if (control.Height - 3 * HandleSize > 0)
            {
                ret |= 1u << (int)TrackerHit.Left | 1u << (int)TrackerHit.Right;
            }
            return ret;
        }

        /// <summary>
        /// Returns the first handle containing the point, Middle for any other point inside the
        /// frame band, or Nothing outside it. Fixed mode refuses everything,
        /// SizableControlContainer keeps only the right, bottom and bottom-right handles, and
        /// TabControl mode allows Middle only inside the top-left grip square.
        /// </summary>
        TrackerHit HitTest(Point point, Rectangle controlRectangle, uint mask)
        {
            var fullRect = GetFullRectangle(controlRectangle);
            if (!fullRect.Contains(point) || m_sizeMode == SizeMode.Fixed)
            {
                return TrackerHit.Nothing;
            }

            TrackerHit ret = TrackerHit.Nothing;
            for (int i = 0; i < 8; i++)
            {
                if ((mask & (1 << i)) != 0)
                {
                    var rc = GetHandleRect(i, controlRectangle);
                    if (rc.Contains(point))
                    {
                        ret = (TrackerHit)i;
                        break;
                    }
                }
            }
            if (ret == TrackerHit.Nothing)
            {
                ret = TrackerHit.Middle;
            }
            if (m_sizeMode == SizeMode.SizableControlContainer)
            {
                switch (ret)
                {
                    case TrackerHit.TopLeft:
                    case TrackerHit.TopRight:
                    case TrackerHit.BottomLeft:
                    case TrackerHit.Top:
                    case TrackerHit.Left:
                    case TrackerHit.Middle:
                        ret = TrackerHit.Nothing;
                        break;
                }
            }
            if (m_sizeMode == SizeMode.TabControl && ret == TrackerHit.Middle)
            {
                var moveRect = new Rectangle(controlRectangle.X, controlRectangle.Y, TabControlMoveSize, TabControlMoveSize);
                if (!moveRect.Contains(point))
                {
                    ret = TrackerHit.Nothing;
                }
            }
            return ret;
        }

        /// <summary>
        /// Places handle n on the rectangle grown by HandleSize: corners at the outer corners, edge
        /// handles centred. For (10,10) size 100x40 the grown rectangle is (4,4) size 112x52, so
        /// top-left is at (4,4), top at (57,4) and right at (110,27), each 6x6.
        /// </summary>
        Rectangle GetHandleRect(int nHandle, Rectangle selectionRectangle)
        {
            selectionRectangle.Inflate(new Size(HandleSize, HandleSize));
            var rc = new Rectangle(0, 0, 0, 0);
            HandlePosition position = m_handles[nHandle];
            if ((position & HandlePosition.Left) != 0)
                rc.X = selectionRectangle.Left;
            if ((position & HandlePosition.Right) != 0)
                rc.X = selectionRectangle.Right - HandleSize;
            if ((position & HandlePosition.Top) != 0)
                rc.Y = selectionRectangle.Top;
            if ((position & HandlePosition.Bottom) != 0)
                rc.Y = selectionRectangle.Bottom - HandleSize;
            // An axis no flag set stays at 0 and is centred.
            if (rc.X == 0)
                rc.X = selectionRectangle.Left + (selectionRectangle.Width - HandleSize) / 2;
            if (rc.Y == 0)
                rc.Y = selectionRectangle.Top + (selectionRectangle.Height - HandleSize) / 2;
            rc.Width = HandleSize;
            rc.Height = HandleSize;
            return rc;
        }

        /// <summary>
        /// Lists every tab with the shown one in bold; picking an item shows that tab and repaints
        /// the overlay.
        /// </summary>
        void ShowTabSelectionMenu(TabControl tabs, Point p)
        {
            var contextMenu = new ContextMenuStrip();
            foreach (TabPage tabPage in tabs.TabPages)
            {
                var item = contextMenu.Items.Add(tabPage.Text);
                if (tabPage == tabs.SelectedTab)
                {
                    item.Font = new Font(item.Font, FontStyle.Bold);
                }
                item.Tag = tabPage;
            }

            contextMenu.ItemClicked += ((sender, e) =>
            {
                tabs.SelectedTab = (TabPage)e.ClickedItem.Tag;
                Invalidate();
            });

            contextMenu.Show(this, p);
        }

        /// <summary>
        /// Splits the scroller rectangle in halves: with it at X 200 and 40 wide, a click at X 220
        /// gives offset 20, not more than 20, so Left.
        /// </summary>
        TabScrollerHit TabScrollerHitTest(TabControl tabControl, Point clickPoint)
        {
            Point point = tabControl.PointToClient(PointToScreen(clickPoint));
            Rectangle rect = GetTabScrollerRectangle(tabControl);
            if (rect != Rectangle.Empty && rect.Contains(point))
            {
                if (point.X - rect.X <= rect.Width / 2)
                {
                    return TabScrollerHit.Left;
                }
                return TabScrollerHit.Right;
            }

            return TabScrollerHit.None;
        }

        /// <summary>
        /// Returns the index of the tab header under the point, or -1 when none is.
        /// </summary>
        int GetTabIndexFromPoint(TabControl tabControl, Point clickPoint)
        {
            Point point = tabControl.PointToClient(PointToScreen(clickPoint));
            for (int i = 0; i < tabControl.TabCount; i++)
            {
                if (tabControl.GetTabRect(i).Contains(point))
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Looks at the container's direct children only and returns the visible page of a
        /// TabControl or a ScrollPanel under the point, else the container.
        /// </summary>
        Control FindContainerControl(Point p)
        {
            p = m_controlContainer.PointToClient(PointToScreen(p));

            foreach (Control control in m_controlContainer.Controls)
            {
                if (control.Bounds.Contains(p))
                {
                    if (control is TabControl)
                    {
                        if (((TabControl)control).SelectedTab != null)
                            return ((TabControl)control).SelectedTab;
                    }
                    else if (control is ScrollPanel)
                    {
                        return control;
                    }
                }
            }
            return m_controlContainer;
        }

        /// <summary>
        /// Recursive drop-target search: descends through the visible page of a TabControl or into
        /// a ScrollPanel under the screen point, skipping controls in not, and returns the deepest
        /// such container, or the one passed in.
        /// </summary>
        Control FindContainerRecursive(Point p, Control container, Control[] not)
        {
            p = container.PointToClient(p);

            foreach (Control control in container.Controls)
            {
                if (control.Bounds.Contains(p) &&
                     !(not).Contains(control))
                {
                    if (control is TabControl)
                    {
                        if (((TabControl)control).SelectedTab != null)
                            return FindContainerRecursive(container.PointToScreen(p), ((TabControl)control).SelectedTab, not);
                    }
                    else if (control is ScrollPanel)
                    {
                        return FindContainerRecursive(container.PointToScreen(p), control, not);
                    }
                }
            }
            return container;
        }

        #endregion


        /// <summary>
        /// Begins a move or resize when the point hits the main selection's frame; otherwise
        /// nothing changes. Captures each selected control's bounds and parent for cancelling, and
        /// the edges and offsets that Track uses.
        /// </summary>
        public void StartTrack(Point point)
        {
            m_clickedHandle = HitTest(point, m_selectionRectangle, GetHandleMask(MainSelection));
            if (m_clickedHandle == TrackerHit.Nothing)
            {
                return;
            }
            var bounds = new List<Rectangle>();
            var parents = new List<Control>();
            // Captured in list order; CancelTracking restores by the same index.
            m_selectedControls.ForEach(control =>
            {
                bounds.Add(control.Bounds);
                parents.Add(control.Parent);
            });
            _initialBounds = bounds.ToArray();
            _initialParents = parents.ToArray();
            m_bTracking = true;
            m_saveRectangle = m_selectionRectangle;
            m_parentChangedControls = null;

            m_lastParent = m_mainSelection != null ? m_mainSelection.Parent : null;

            // A move uses the top-left handle's flags, so left and top both follow the pointer and
            // Track keeps the saved size.
            HandlePosition hpos = m_clickedHandle == TrackerHit.Middle ? m_handles[0] : m_handles[(int)m_clickedHandle];
            if ((hpos & HandlePosition.Left) != 0) m_px = 0;
            if ((hpos & HandlePosition.Right) != 0) m_px = 1;
            if (hpos == HandlePosition.Top || hpos == HandlePosition.Bottom) m_px = 8;

            if (m_px == 0)
            {
                m_xDiff = m_selectionRectangle.Left;
            }
            else if (m_px == 1)
            {
                m_xDiff = m_selectionRectangle.Right;
            }
            if ((hpos & HandlePosition.Top) != 0) m_py = 0;
            if ((hpos & HandlePosition.Bottom) != 0) m_py = 1;
            if (hpos == HandlePosition.Left || hpos == HandlePosition.Right) m_py = 8;
            if (m_py == 0)
            {
                m_yDiff = m_selectionRectangle.Top;
            }
            else if (m_py == 1)
            {
                m_yDiff = m_selectionRectangle.Bottom;
            }

            // Offset from the grab point to the followed edge: with right edge 130 and a click at
            // 133, m_xDiff is 3, so moving to 150 gives right edge 147.
            m_xDiff = point.X - m_xDiff;
            m_yDiff = point.Y - m_yDiff;
        }

        /// <summary>
        /// Moves the followed edges to the pointer minus the grab offsets, keeps the size for
        /// moves, enforces the minimum size and pushes any change to the controls.
        /// </summary>
        public void Track(Point p)
        {
            Rectangle dirty = m_selectionRectangle;

            // Distance between the current left and top and where they would go; used only for the
            // sticking test.
            int dx = m_selectionRectangle.X - p.X + m_xDiff;
            int dy = m_selectionRectangle.Y - p.Y + m_yDiff;

            // While sticking, nothing moves until this distance exceeds 8 on an axis. Grabbing at
            // X 50 on a control at left 30 gives m_xDiff 20; at X 55 dx is -5 and nothing happens;
            // at X 60 dx is -10, sticking clears and changes start with the next move.
            if (!_sticking || dx > StickingDelta || dy > StickingDelta || dx < -StickingDelta || dy < -StickingDelta)
            {
                if (_sticking)
                    _sticking = false;
                else
                {
                    if (m_px == 0)
                    {
                        // Moving the left edge keeps the right edge: left 30 width 100 with the
                        // edge moved to 20 becomes left 20 width 110.
                        m_selectionRectangle.Width += m_selectionRectangle.X - (p.X - m_xDiff);
                        m_selectionRectangle.X = p.X - m_xDiff;
                    }
                    else if (m_px == 1)
                    {
                        m_selectionRectangle.Width = p.X - m_xDiff - m_selectionRectangle.X;
                    }
                    if (m_py == 0)
                    {
                        m_selectionRectangle.Height += m_selectionRectangle.Y - (p.Y - m_yDiff);
                        m_selectionRectangle.Y = p.Y - m_yDiff;
                    }
                    else if (m_py == 1)
                    {
                        m_selectionRectangle.Height = p.Y - m_yDiff - m_selectionRectangle.Y;
                    }
                }
            }

            // For a move both edges were shifted; restoring the size turns that into a pure
            // translation.
            if (m_clickedHandle == TrackerHit.Middle)
            {
                m_selectionRectangle.Width = m_saveRectangle.Width;
                m_selectionRectangle.Height = m_saveRectangle.Height;
            }

            // Clamping a dragged left or top edge anchors the opposite edge from before this step:
            // a frame with right edge 155 and minimum width 120 gets left 35.
            if (m_selectionRectangle.Width < m_sizeMin.Width)
            {
                m_selectionRectangle.Width = m_sizeMin.Width;
                if (m_px == 0)
                    m_selectionRectangle.X = dirty.Right - m_selectionRectangle.Width;
            }

            if (m_selectionRectangle.Height < m_sizeMin.Height)
            {
                m_selectionRectangle.Height = m_sizeMin.Height;
                if (m_py == 0)
                    m_selectionRectangle.Y = dirty.Bottom - m_selectionRectangle.Height;
            }

            // Controls are updated only when the rectangle actually changed.
            if (!dirty.Equals(m_selectionRectangle))
            {
                InvalidateEx();
            }
        }

        /// <summary>
        /// Ends a track at the given client position, or at the current cursor when none is given.
        /// A move released outside the overlay is cancelled; otherwise a parent change or a bounds
        /// change is reported, TrackEnded raised and the selection shown again. Control tracking is
        /// ended in any case.
        /// </summary>
        public void StopTrack(Point? mousePosition = null)
        {
            if (!mousePosition.HasValue)
                mousePosition = PointToClient(Control.MousePosition);

            if (m_bTracking)
            {
                if (m_clickedHandle == TrackerHit.Middle && !ClientRectangle.Contains(mousePosition.Value))
                {
                    CancelTracking();
                    return;
                }

                // A ScrollPanel that was the parent at the start scrolls to the main selection and
                // updates its scroll state.
                if (m_lastParent is ScrollPanel && m_mainSelection != null)
                {
                    ((ScrollPanel)m_lastParent).ScrollControlIntoView(m_mainSelection);
                    ((ScrollPanel)m_lastParent).UpdateScroll();
                }

                m_bTracking = false;
                // The parent event is reported only when something subscribes; without subscribers
                // a reparent falls through to the bounds test.
                if (m_lastParent != null && m_mainSelection.Parent != m_lastParent && ControlsParentChanged != null)
                {
                    if (m_parentChangedControls != null)
                        ControlsParentChanged(this, new ControlsChangedEventArgs(m_parentChangedControls));
                    m_parentChangedControls = null;
                    m_lastParent = null;
                }
                else if (m_saveRectangle != m_selectionRectangle && ControlsBoundsChanged != null)
                {
                    ControlsBoundsChanged(this, new ControlsChangedEventArgs(SelectedControls));
                }

                OnTrackEnded(GetBottomControl(Control.MousePosition));
                SetSelectionVisibility(true);
                _initialBounds = null;
            }
            StopControlTrack();
        }

        /// <summary>
        /// Puts every selected control back to its captured bounds and parent, by list index; the
        /// list must hold the same controls in the same order as at StartTrack. Bounds are relative
        /// to the parent, so restoring the parent afterwards returns each control to its old place.
        /// </summary>
        void CancelTracking()
        {
            m_bTracking = false;
            for(var i = 0; i < m_selectedControls.Count; i++)
            {   
                var bounds = _initialBounds[i];
                m_selectedControls[i].SetBounds(bounds.X, bounds.Y, bounds.Width, bounds.Height);
                AdjustControlHeight(m_selectedControls[i], bounds);
                m_selectedControls[i].Parent = _initialParents[i];
            }
            SetSelectionVisibility(true);
            _initialBounds = null;
        }

        /// <summary>
        /// Calls every registered StopTracking handler once and then unsubscribes each, so a panel
        /// is told only about the track it started.
        /// </summary>
        void StopControlTrack()
        {
            if (StopControlTrackingEvent != null)
            {
                StopControlTrackingEvent();
                foreach (StopControlTracking handler in StopControlTrackingEvent.GetInvocationList())
                {
                    StopControlTrackingEvent -= handler;
                }
            }
        }
    }
}
