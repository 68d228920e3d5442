/*
 * Hosts a visual form designer: a panel holds a design surface whose child WinForms controls
 * mirror the elements of a DesignDocument, and a selection overlay docked over it receives the
 * mouse. Edits made through the overlay (moving, resizing, reparenting) are written into the
 * document's elements inside undo actions. The document's change events are then mapped back onto
 * the controls, so the model and the control tree stay in step in both directions. Each control
 * carries its element in Tag and the element's Id as its Name, which is how elements and controls
 * are found from each other. Selection, alignment, spacing, z-order and keyboard resizing act on
 * the current selection and end by invalidating the overlay.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Configurator.Configuration.Design;
using Configurator.Configuration.FormElements.Resize;
using Configurator.UI.Components;
using Configurator.UI.Utils;
using LanguageUtilities;
using System.Linq;
using ItemChangedEventArgs = Configurator.Configuration.Design.ItemChangedEventArgs;

namespace Configurator.Configuration.Components.DesignEditor
{
    /// <summary>
    /// A scrolling panel around the design surface; callers drive it through its public selection,
    /// layout and document members and listen to the events it re-raises from the overlay.
    /// </summary>
    public sealed class DesignEditorControl: Panel, ISupportsContextHelp
    {
		/// <summary>
		/// Axis for ChangeSize: Horizontal changes Width, Vertical changes Height.
		/// </summary>
		private enum Direction
		{
			Horizontal,
			Vertical
		}

		/// <summary>
		/// Pixels added or removed per Shift+arrow press in ProcessCmdKey.
		/// </summary>
		private const int SizeDelta = 1;

		/// <summary>
		/// Docked over the whole panel in front of the surface; it handles the pointer, tracks the
		/// selection and raises the change events that this class turns into document edits.
		/// </summary>
		private readonly SelectionUIOverlay m_overlay = new SelectionUIOverlay();
		/// <summary>
		/// Design surface: its Tag is the document and its children are built from the document's
		/// elements. When it is itself the main selection, resizing it resizes the document.
		/// </summary>
		private readonly ControlContainer m_controlContainer = new ControlContainer();
		/// <summary>
		/// Model being edited; its events are subscribed while it is set, and replacing it through
		/// Document rebuilds the surface.
		/// </summary>
		private DesignDocument m_document = new DesignDocument();
        /// <summary>
        /// Language used to render an element's View text; when null the View's plain ToString is
        /// used.
        /// </summary>
        private Language m_dictionary;

        #region Events
        /// <summary>
        /// Each event is raised with this control as sender, forwarded from the overlay through the
        /// On... methods below.
        /// </summary>
        public event EventHandler<DesignElementEventArgs> DesignElementDoubleClick;

		public event EventHandler SelectionChanged;

        public event EventHandler<ControlsTrackingEventArgs> TrackOver;

		public event ControlEventHandler TrackEnded;

		public event EventHandler SelectionEnded;

		private void OnDesignElementDoubleClick(DesignElement element)
		{
			if (DesignElementDoubleClick != null)
				DesignElementDoubleClick(this, new DesignElementEventArgs(element));
		}

		private void OnSelectionChanged()
		{
			if (SelectionChanged != null)
				SelectionChanged(this, EventArgs.Empty);
		}

        private void OnTrackOver(ControlsTrackingEventArgs e)
        {
			if (TrackOver != null)
				TrackOver(this, e);
        }

		private void OnTrackEnded(ControlEventArgs e)
		{
			if (TrackEnded != null)
				TrackEnded(this, e);
		}

		private void OnSelectionEnded()
		{
			if (SelectionEnded != null)
				SelectionEnded(this, EventArgs.Empty);
		}
        #endregion

        /// <summary>
        /// The overlay is given the surface before either is added. The overlay is added after the
        /// surface and brought to front, so it lies above the surface and receives input. Init
        /// builds controls for the initial document, and the document handlers are attached after
        /// that.
        /// </summary>
        public DesignEditorControl()
		{
			AutoScroll = true;
			// Leaves 50 pixels of scrollable room beyond the child controls' right and bottom
			// edges.
			AutoScrollMargin = new Size(50, 50);
			m_overlay.ControlContainer = m_controlContainer;
			Controls.Add(m_controlContainer);
			Controls.Add(m_overlay);
			m_overlay.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_overlay.Dock = DockStyle.Fill;
			m_overlay.BringToFront();
			m_overlay.Show();
			m_overlay.Focus();
			m_overlay.ControlsBoundsChanged += m_Overlay_ControlsBoundsChanged;
			m_overlay.ControlsParentChanged += m_Overlay_ControlsParentChanged;
			m_overlay.TrackOver += m_Overlay_TrackOver;
			m_overlay.TrackEnded += m_Overlay_TrackEnded;
			m_overlay.DragDrop += m_Overlay_DragDrop;
			m_overlay.DragEnter += m_Overlay_DragEnter;
			m_overlay.DragLeave += m_Overlay_DragLeave;
			m_overlay.DragOver += m_Overlay_DragOver;
			m_overlay.SelectionEnded += m_Overlay_SelectionEnded;
			m_overlay.ControlDoubleClick += m_Overlay_ControlDoubleClick;
			m_overlay.SelectionChanged += m_Overlay_SelectionChanged;
			Init();
			m_controlContainer.Show();
			SetDocumentEventHandlers();
			// Wheel events reaching the panel go to the overlay's own wheel handler.
			MouseWheel += DesignEditorControl_MouseWheel;
		}



		void DesignEditorControl_MouseWheel(object sender, MouseEventArgs e) {
			m_overlay.SelectionUIOverlay_MouseWheel(sender, e);
		}

		/// <summary>
		/// Overlay events are re-raised from this control so callers subscribe here rather than to
		/// the overlay.
		/// </summary>
		void m_Overlay_SelectionEnded(object sender, EventArgs e)
		{
			OnSelectionEnded();
		}

		void m_Overlay_DragOver(object sender, DragEventArgs e)
		{
			OnDragOver(e);
		}

		void m_Overlay_DragLeave(object sender, EventArgs e)
		{
			OnDragLeave(e);
		}

		void m_Overlay_DragEnter(object sender, DragEventArgs e)
		{
			OnDragEnter(e);
		}

		void m_Overlay_DragDrop(object sender, DragEventArgs e)
		{
			OnDragDrop(e);
		}

        void m_Overlay_TrackOver(object sender, ControlsTrackingEventArgs e)
        {
			OnTrackOver(e);
        }

		void m_Overlay_TrackEnded(object sender, ControlEventArgs e)
		{
			OnTrackEnded(e);
		}

		/// <summary>
		/// Runs after the overlay has moved the dragged controls into a new parent control. The
		/// elements are moved to match in one undo action, and the selection is cleared first and
		/// rebuilt from the moved elements.
		/// </summary>
		void m_Overlay_ControlsParentChanged(object sender, SelectionUIOverlay.ControlsChangedEventArgs e)
		{
			Document.BeginUndoAction();
			m_overlay.ClearSelection();
			foreach (Control control in e.Controls)
			{
				var element = (DesignElement)control.Tag;
				// control.Parent is already the new parent here, so this is the container the
				// element is moved into.
				var oldParent = (IElementContainer)control.Parent.Tag;
				// Bounds are read before Remove, because re-adding goes through AddElement, which
				// copies a control's bounds into the element; writing them back afterwards keeps
				// the element where the overlay dropped it.
				var oldLocation = control.Location;
				var oldSize = control.Size;

				element.Remove();
				oldParent.Elements.Add(element);
				// The control is looked up again by Id rather than reusing the loop variable.
				m_overlay.AddToSelection(GetControl(element.Id));

				element.X = oldLocation.X;
				element.Y = oldLocation.Y;
				element.Width = oldSize.Width;
				element.Height = oldSize.Height;
			}
			// Elements that now lie outside their new parent are removed.
			CheckAllControlsVisibility();
			Document.EndUndoAction();
			m_overlay.Invalidate();
		}

		/// <summary>
		/// Writes the overlay's moved or resized bounds into the model in one undo action.
		/// </summary>
		void m_Overlay_ControlsBoundsChanged(object sender, SelectionUIOverlay.ControlsChangedEventArgs e)
		{
			// When the surface itself was resized, only the document size changes; elements left
			// outside a smaller surface are then dropped by the visibility check.
			if (m_overlay.MainSelection == m_controlContainer)
			{
				Document.BeginUndoAction();
				Document.Width = m_controlContainer.Width;
				Document.Height = m_controlContainer.Height;
				CheckAllControlsVisibility();
				Document.EndUndoAction();
				m_overlay.Invalidate();
				return;
			}
			Document.BeginUndoAction();
			// Element X and Y take the control's Left and Top directly, so they are relative to
			// the parent control.
			foreach (Control control in e.Controls)
			{
				var element = (DesignElement) control.Tag;
				element.X = control.Left;
				element.Y = control.Top;
				element.Width = control.Width;
				element.Height = control.Height;
			}
			CheckAllControlsVisibility();
			Document.EndUndoAction();
			m_overlay.Invalidate();
		}

		void m_Overlay_ControlDoubleClick(object sender, ControlEventArgs e)
		{
			// Controls whose Tag is not a DesignElement are not reported.
			if (e.Control.Tag is DesignElement)
				OnDesignElementDoubleClick((DesignElement)e.Control.Tag);
		}

		void m_Overlay_SelectionChanged(object sender, EventArgs e)
		{
			OnSelectionChanged();
		}

		public DesignDocument Document
		{
			get
			{
				return m_document;
			}
			set
			{
				// Handlers come off the outgoing document so it no longer drives this editor. A
				// null value leaves the surface as it was, with no handlers attached.
				if (m_document != null)
					RemoveDocumentEventHandlers();
				m_document = value;
				if (m_document != null)
				{
					SetDocumentEventHandlers();
					// Init rebuilds the surface's controls from the new document.
					Init();
				}
			}
		}
		
        /// <summary>
        /// Removes every selected element from its container in one undo action, then clears the
        /// overlay selection. SelectedElements returns a new array, so the removals do not disturb
        /// the loop.
        /// </summary>
        public void DeleteSelectedElements()
		{
			Document.BeginUndoAction();
			foreach (DesignElement element in SelectedElements)
				element.Remove();
			m_overlay.ClearSelection();
			Document.EndUndoAction();
			m_overlay.Invalidate();
		}

		/// <summary>
		/// Discards the surface's controls, points its Tag at the current document, sizes it to the
		/// document and adds one control per top-level element.
		/// </summary>
		private void Init()
		{
			m_controlContainer.Controls.Clear();
			m_controlContainer.Tag = m_document;
			// AutoScrollPosition is zero or negative when scrolled, so adding it keeps the surface
			// 10 pixels from the scrolled origin; scrolled 30 down gives Y = 10 + (-30) = -20.
			m_controlContainer.Location = new Point(10 + AutoScrollPosition.X, 10 + AutoScrollPosition.Y);
			m_controlContainer.BackColor = Color.FromArgb(240, 240, 240); 
			m_controlContainer.ClientSize = new Size(Document.Width, Document.Height);

			foreach (DesignElement designElement in Document.Elements)
			{
				// Only the document's top-level elements are added here.
				m_controlContainer.Controls.Add(designElement.GetControl());
			}
			m_overlay.Invalidate();
		}

        /// <summary>
        /// Collects copies of the element under parent and all nested elements into lst, depth
        /// first, with children visited from the back to the front of the Controls order. For each
        /// copied element it also records its Id against its parent's Id in owners.
        /// </summary>
        public void GetChildren(List<DesignElement> lst, Control parent, Dictionary<string, string> owners)
        {
          
            if (!(parent.Tag is DesignElement)) 
                return; // not a form item

            // An Id already in lst is not copied twice, which also keeps the keys in owners
            // unique. Tab pages themselves are not copied, but their children still are.
            if(lst.Where(e => e.Id == ((DesignElement)parent.Tag).Id).Count() == 0 && !(parent.Tag is DesignTabPage))  // the form item is not in the list yet
            {
                lst.Add(((DesignElement)parent.Tag).CopyTo());

                if (parent.Parent != null && parent.Parent.Tag is IElementContainer)
                {
                    owners.Add(((DesignElement) parent.Tag).Id, ((DesignElement) parent.Parent.Tag).Id);
                }
            }

            // Only containers are walked; a non-container element ends the recursion.
            if (parent.Tag is IElementContainer)
                foreach (Control child in parent.Controls.Cast<Control>().Reverse())
                    GetChildren(lst, child, owners);
        }

        public void AdjustYPos()
        {
        }

        private void AdjustPosRecursive(Control parent)
        {
            if (parent.Tag is IElementContainer)
                foreach (Control child in parent.Controls.Cast<Control>().Reverse())
                {
                    if (child.Tag is DesignElement)
                    {
                        if (child.Parent is ScrollPanel)
                        {
                            (((DesignElement) child.Tag)).Y -= ((ScrollPanel) child.Parent).AutoScrollPosition.Y;
                        }
                        AdjustPosRecursive(child);
                    }
                }

        }

		/// <summary>
		/// Searches all descendants of the surface by Name, relying on each control being named
		/// with its element's Id. Returns the first match, or null when there is none.
		/// </summary>
		public Control GetControl(string id)
		{
            Control[] foundControls = m_controlContainer.Controls.Find(id, true);
            return foundControls.Length > 0 ? foundControls[0] : null;  
		}
		
        /// <summary>
        /// Must be paired with RemoveDocumentEventHandlers on the same document instance, as the
        /// Document setter does.
        /// </summary>
        private void SetDocumentEventHandlers()
		{
			m_document.ElementChanged += m_Document_ElementChanged;
			m_document.ElementsChanged += m_Document_ElementsChanged;
			m_document.PropertyChanged += m_Document_PropertyChanged;
			m_document.ElementChanging += m_Document_ElementChanging;
			m_document.EndUndo += m_Document_EndUndo;
			m_document.EndRedo += m_Document_EndRedo;
		}

		private void RemoveDocumentEventHandlers()
		{
			m_document.ElementChanged -= m_Document_ElementChanged;
			m_document.ElementsChanged -= m_Document_ElementsChanged;
			m_document.PropertyChanged -= m_Document_PropertyChanged;
			m_document.ElementChanging -= m_Document_ElementChanging;
			m_document.EndUndo -= m_Document_EndUndo;
			m_document.EndRedo -= m_Document_EndRedo;
		}

        /// <summary>
        /// Raised before an Id changes: the control is renamed from the current Id to the new one
        /// so later GetControl calls with the new Id still find it.
        /// </summary>
        void m_Document_ElementChanging(object sender, ItemChangingEventArgs e) {
            if (e.PropertyName == "Id") {
                RenameControl(e.DesignElement.Id, e.NewValue.ToString());
            }
        }
        /// <summary>
        /// Applies one changed element property to the element's control. The first else-if chain
        /// handles common properties (position, size, Enabled, Id, View, Border). The type-specific
        /// blocks after it run independently, so a property such as TextAlign is handled by
        /// whichever block matches the element's type.
        /// </summary>
        void m_Document_ElementChanged(object sender, ItemChangedEventArgs e) {
			Control control = GetControl(e.DesignElement.Id);
			// Elements with no control on the surface are ignored.
			if (control == null) return;

            if (e.PropertyName == "X")
            {
                // Height is read before the move and passed to the helper afterwards, so the
                // helper resizes from the height the control had before moving.
                int oldHeight = control.Height; 
                control.Left = e.DesignElement.X;
                // The switch compares the full runtime type name, so only exact ComboBox and
                // DateTimePicker instances reach the helpers; derived types fall through.
                switch (control.GetType().ToString())
                {
                    case "System.Windows.Forms.ComboBox":
                        ElementSizeVaryingExt.AdjustComboBoxHeight((ComboBox)control, oldHeight);
                        break;
                    case "System.Windows.Forms.DateTimePicker":
                        ElementSizeVaryingExt.HeightByFont((DateTimePicker)control, oldHeight);
                        break;
                }
            }
            else
            if (e.PropertyName == "Y") {
                int oldHeight = control.Height;
                  control.Top = e.DesignElement.Y;
                  switch (control.GetType().ToString())
                  {
                      case "System.Windows.Forms.ComboBox":
                          ElementSizeVaryingExt.AdjustComboBoxHeight((ComboBox)control, oldHeight);
                          break;
                      case "System.Windows.Forms.DateTimePicker":
                          ElementSizeVaryingExt.HeightByFont((DateTimePicker)control, oldHeight);
                          break;
                  }  
            }
            else
            if(e.PropertyName == "Width")
            {
                // Grid columns are updated before the new width is applied to the control.
                if (e.DesignElement is DesignGridTable)
                {
                    ((DesignGridTable)e.DesignElement).UpdateGridTableColumns(control);
                }
                else if (e.DesignElement is DesignTableBox)
                {
                    ((DesignTableBox)e.DesignElement).UpdateGridTableColumns(control);
                }

                control.Width = e.DesignElement.Width;
            }
            else
            if (e.PropertyName == "Height")
                switch (control.GetType().ToString())
                  {
                      case "System.Windows.Forms.ComboBox":
                          ElementSizeVaryingExt.AdjustComboBoxHeight((ComboBox)control, e.DesignElement.Height);
                          break;
                      case "System.Windows.Forms.DateTimePicker":
                          ElementSizeVaryingExt.HeightByFont((DateTimePicker)control, e.DesignElement.Height);
                          break;
                      default:
                          control.Height = e.DesignElement.Height;
                          break;
                  }
            else
            if(e.PropertyName == "Enabled")
            {
                control.Enabled = (bool) e.DesignElement.CommonProperty[e.PropertyName];
            }
            else
            if (e.PropertyName == "Id" && !(e.DesignElement is DesignDateTimePicker)) {
                if (View.IsNullOrEmpty((View)e.DesignElement.CommonProperty["View"])) {
                    // A combo box shows text through its items, so the placeholder becomes its
                    // only item and is selected.
                    if (e.DesignElement is DesignComboBox) {
                        ((ComboBox)control).Items.Clear();
                        ((ComboBox)control).Items.Add("[" + e.DesignElement.Id + "]");
                        (control as ComboBox).SelectedIndex = 0;
                    }
                    else if (control is ControlWithHeader) {
                        ((ControlWithHeader) control).Text = "[" + e.DesignElement.Id + "]";
                    }
                    else
                        control.Text = "[" + e.DesignElement.Id + "]";
                }
            }
            else
            if (e.PropertyName == "View" && control != null) {
                // An empty View shows the [Id] placeholder. Otherwise the View is shown localized
                // with the dictionary when one is set, or as its plain string.
                if (View.IsNullOrEmpty((View)e.DesignElement.CommonProperty[e.PropertyName]))
                    control.Text = "[" + e.DesignElement.Id + "]";
                else if (m_dictionary == null) {
                    control.Text = e.DesignElement.CommonProperty[e.PropertyName].ToString();
                }
                else
                {
                    control.Text = ((View)e.DesignElement.CommonProperty[e.PropertyName]).ToString(m_dictionary);
                }
            }
            else
            if (e.PropertyName == "Border")
            {
                // Border maps true to FixedSingle and false to None; only the element types listed
                // here react to it.
                if (e.DesignElement is DesignLabel)
                {
                    if (!(bool)e.DesignElement.CommonProperty[e.PropertyName])
                        ((Label)control).BorderStyle = BorderStyle.None;
                    else
                        ((Label)control).BorderStyle = BorderStyle.FixedSingle;
                }
                else if (e.DesignElement is DesignGridTable)
                    ((ControlWithHeader)control).BorderStyle = ((bool)e.DesignElement.CommonProperty["Border"] == true ? BorderStyle.FixedSingle : BorderStyle.None);
                else if (e.DesignElement is DesignPictureBox || e.DesignElement is DesignDrawingBox)
                    ((PictureBox)control).BorderStyle = ((bool)e.DesignElement.CommonProperty["Border"] == true ? BorderStyle.FixedSingle : BorderStyle.None);
                else if (e.DesignElement is DesignHTMLDocument)
                    ((HTMLDocControl)control).BorderStyle = ((bool)e.DesignElement.CommonProperty["Border"] == true ? BorderStyle.FixedSingle : BorderStyle.None);
            }

            // Edit box settings map the model's enums and flags onto the TextBox.
            if (e.DesignElement is DesignEditBox)
            {
                if (e.PropertyName == "TextAlign")
                {
                    switch ((TextAlign)e.DesignElement.CommonProperty[e.PropertyName])
                    {
                        case TextAlign.Left:
                            ((TextBox)control).TextAlign = HorizontalAlignment.Left;
                            break;
                        case TextAlign.Right:
                            ((TextBox)control).TextAlign = HorizontalAlignment.Right;
                            break;
                        case TextAlign.Center:
                            ((TextBox)control).TextAlign = HorizontalAlignment.Center;
                            break;
                    }
                }
                else if (e.PropertyName == "IsPassword")
                {
                    // The character '\0' turns password masking off.
                    if ((bool) e.DesignElement.CommonProperty[e.PropertyName]==true)
                        ((TextBox)control).PasswordChar = '*';
                    else
                        ((TextBox)control).PasswordChar = '\0';
                }
                else if (e.PropertyName == "IsMultiline")
                {
                }
                else if (e.PropertyName == "IsReadOnly")
                {
                    ((TextBox)control).ReadOnly = (bool)e.DesignElement.CommonProperty[e.PropertyName];
                }
                else if (e.PropertyName == "CharacterCase")
                {
                    switch ((CharacterCase)e.DesignElement.CommonProperty[e.PropertyName])
                        {
                            // Switching back to Normal casing also resets the text from the View,
                            // or the [Id] placeholder, in the same way as a View change.
                            case CharacterCase.Normal:
                                ((TextBox)control).CharacterCasing = CharacterCasing.Normal;
                                if (View.IsNullOrEmpty((View)e.DesignElement.CommonProperty["View"]))
                                    control.Text = "[" + e.DesignElement.Id + "]";
                                else if (m_dictionary == null)
                                    control.Text = e.DesignElement.CommonProperty["View"].ToString();
                                else
                                    control.Text = ((View)e.DesignElement.CommonProperty["View"]).ToString(m_dictionary);
                                break;
                            case CharacterCase.Upper:
                                ((TextBox)control).CharacterCasing = CharacterCasing.Upper;
                                break;
                            case CharacterCase.Lower:
                                ((TextBox)control).CharacterCasing = CharacterCasing.Lower;
                                break;
                        }
                }
            }

            if (e.DesignElement is DesignDateTimePicker)
            {
                // Both flags are applied through the element's CustomFormat value, which is read
                // again here.
                if (e.PropertyName == "ShowTime" || e.PropertyName == "FullYear")
                {
                    ((DateTimePicker)control).CustomFormat = e.DesignElement.CommonProperty["CustomFormat"].ToString();
                }
            }

            if (e.DesignElement is DesignCheckBox)
            {
                if (e.PropertyName == "TextAlign")
                {
                    // Only Left and Right are mapped; other AlignType values leave the check box
                    // unchanged.
                    switch ((AlignType)e.DesignElement.CommonProperty[e.PropertyName])
                    {
                        case AlignType.Left:
                            ((CheckBox)control).TextAlign = ContentAlignment.MiddleLeft;
                            break;
                        case AlignType.Right:
                            ((CheckBox)control).TextAlign = ContentAlignment.MiddleRight;
                            break;
                    }
                }
                else
                if (e.PropertyName == "CheckAlign")
                {
                    switch ((AlignType)e.DesignElement.CommonProperty[e.PropertyName])
                    {
                        case AlignType.Left:
                            ((CheckBox)control).CheckAlign = ContentAlignment.MiddleLeft;
                            break;
                        case AlignType.Right:
                            ((CheckBox)control).CheckAlign = ContentAlignment.MiddleRight;
                            break;
                    }
                }
                else
                if(e.PropertyName == "Checked")
                {
                    ((CheckBox)control).Checked = (bool)e.DesignElement.CommonProperty[e.PropertyName];
                }
            }

            if(e.DesignElement is DesignLabel)
            {
                if (e.PropertyName == "TextAlign")
                {
                    switch ((TextAlign)e.DesignElement.CommonProperty[e.PropertyName])
                    {
                        case TextAlign.Center:
                            ((Label)control).TextAlign = ContentAlignment.TopCenter;
                            break;
                        case TextAlign.Left:
                            ((Label)control).TextAlign = ContentAlignment.TopLeft;
                            break;
                        case TextAlign.Right:
                            ((Label)control).TextAlign = ContentAlignment.TopRight;
                            break;
                    }
                }
                
                // UseMnemonic is the inverse of NoPrefix: with NoPrefix true, an ampersand in the
                // text is shown as is instead of marking an access key.
                if(e.PropertyName == "NoPrefix")
                {
                    ((Label)control).UseMnemonic = !(bool)e.DesignElement.CommonProperty[e.PropertyName];
                }
            }

            // Table elements: the inner TableWithSubcolumnsWF is taken from the ControlWithHeader
            // wrapper.
            if (e.DesignElement is DesignBaseTable)
            {
            	var dt = (DesignBaseTable) e.DesignElement;
				TableWithSubcolumnsWF table = ((ControlWithHeader) control).Ctrl as TableWithSubcolumnsWF;
            	// The column layout is rebuilt when the table's child elements or its width
            	// change.
            	if (e.PropertyName=="Elements" || e.PropertyName=="Width")
					dt.UpdateGridTableColumns(control);
					
				if (e.PropertyName == "GridLines")
					table.GridLines = (bool) dt.CommonProperty["GridLines"];
				if (e.PropertyName == "TextAlign")
				{
					// Left is used when the value matches none of the three cases.
					HorizontalAlignment alignment = HorizontalAlignment.Left;
					switch ((TextAlign) dt.CommonProperty["TextAlign"])
					{
						case TextAlign.Left:
							alignment = HorizontalAlignment.Left;
							break;
						case TextAlign.Center:
							alignment = HorizontalAlignment.Center;
							break;
						case TextAlign.Right:
							alignment = HorizontalAlignment.Right;
							break;
					}
					table.UpdateHorAlign(alignment);
				}
            }

            if (e.DesignElement is DesignTabs)
            {
                // Only the tab header height changes; the header width stays as it is.
                if (e.PropertyName == "HeaderHeight")
                {
                    var c = control as TabControl;
                    if (c != null)
                        c.ItemSize = new Size(c.ItemSize.Width, (e.DesignElement as DesignTabs).HeaderHeight);
                }

                // An icon change on a tab set is only repainted through the overlay here.
                if (e.PropertyName == "Icon")
                {
                    m_overlay.Invalidate();
                }
            }
            else
            {
                // For a tab page whose icon was cleared, its image is dropped from the tab
                // control's ImageList. Removing an image shifts the indices of those after it, so
                // every other page's ImageIndex is looked up again by Name: with keys a, b, c and
                // b removed, c moves from 2 to 1. Pages with no image get -1.
                var page = e.DesignElement as DesignTabPage;
                if (page != null && page.Icon != null && page.Icon.IsEmpty())
                {
                    var tabs = control.Parent as TabControl;

                    ((TabPage)control).ImageIndex = -1;
                    tabs.ImageList.Images.RemoveByKey(page.Id);
                    foreach (TabPage tabPage in tabs.TabPages)
                    {
                        if (tabPage.Name != page.Id)
                            tabPage.ImageIndex = tabs.ImageList.Images.IndexOfKey(tabPage.Name);
                    }
                }
            }
        }

		/// <summary>
		/// Returns false and removes the element, dropping its control from the selection, when it
		/// has no control in a parent or when its bounds miss the parent's client area shrunk by
		/// one pixel per side. In a 200×100 parent the inner area covers X 1 through 198, so a
		/// control starting at X 199 is removed. Children of a ScrollPanel are kept wherever they
		/// lie.
		/// </summary>
		private bool CheckControlVisibility(DesignElement designElement)
		{
			Control control = GetControl(designElement.Id);
            if (control == null || control.Parent == null)
            {
                designElement.Remove();
			    m_overlay.RemoveFromSelection(control);
                return false;
            }

			Rectangle parentRectangle = control.Parent.ClientRectangle;
			parentRectangle.Inflate(-1, -1);
			Rectangle controlRectangle = control.Bounds;

			if (!parentRectangle.IntersectsWith(controlRectangle) && !(control.Parent is ScrollPanel))
			{
				designElement.Remove();
				m_overlay.RemoveFromSelection(control);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Nested containers are checked before the element that holds them; table elements are not
		/// descended into.
		/// </summary>
		private void CheckControlsVisibility(IElementContainer container)
		{
			for (var i = 0; i < container.Elements.Count; i++)
			{
				DesignElement element = container.Elements[i];

				if (element is IElementContainer && (!(element is DesignBaseTable)))
					CheckControlsVisibility((IElementContainer)element);

				// When the element was removed, the next one has moved down into slot i, so i
				// steps back to avoid skipping it.
				if (!CheckControlVisibility(element) && !container.Elements.Contains(element)) i--;
			}
		}

		/// <summary>
		/// Starts the recursive check at the document root; called after every move, resize or
		/// reparent.
		/// </summary>
		public void CheckAllControlsVisibility()
		{
			CheckControlsVisibility(m_document);
		}

		/// <summary>
		/// The changed container is the surface when it is the document itself, otherwise the
		/// container element's control found by Id. Only Add and Remove are handled.
		/// </summary>
		private void m_Document_ElementsChanged(object sender, ContainerElementsChangedEventArgs e)
		{
			Control changeControl = 
                  e.ChangedElement == m_document
				? m_controlContainer
				: GetControl(((DesignElement)e.ChangedElement).Id);

			switch (e.ChangeType)
			{
				case ChangeType.Add:
					AddElement(changeControl, e.Element, e.Index);
					break;
				case ChangeType.Remove:
					RemoveElement(e.Element);
					break;
			}
		}

		/// <summary>
		/// Keeps the surface size equal to the document size.
		/// </summary>
		private void m_Document_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "Width")
				m_controlContainer.Width = m_document.Width;
			else if (e.PropertyName == "Height")
				m_controlContainer.Height = m_document.Height;
		}

		/// <summary>
		/// Builds the element's control and puts it into the container's control.
		/// </summary>
		private static void AddElement(Control changeControl, DesignElement designElement, int index)
		{
			var control = designElement.GetControl();
			var page = control as TabPage;
			// A tab page with a non-empty icon registers it in the TabControl's ImageList under
			// the element Id, and the page uses that key's index.
			if (page != null)
			{
				var tab = changeControl as TabControl;
				if (tab != null)
				{
					var tabPage = designElement as DesignTabPage;
					if (tabPage != null && tabPage.Icon != null && !tabPage.Icon.IsEmpty()) {
						tab.ImageList.Images.Add(designElement.Id, tabPage.Icon.Image16);
						page.ImageIndex = tab.ImageList.Images.IndexOfKey(designElement.Id);
					}
				}
			}
			changeControl.Controls.Add(control);
			// The control is placed at the same child index as the element's position in the
			// element list, so z-order follows list order. Index 0 is the front. An element added at
			// the end (index -1) stays last, where Controls.Add put it.
			if (index >= 0)
				changeControl.Controls.SetChildIndex(control, index);
			// After adding, the element takes its bounds from the control, so the model records
			// where and how large the control actually is.
			designElement.X = control.Left;
			designElement.Y = control.Top;
			designElement.Width = control.Width;
			designElement.Height = control.Height;
		}

		/// <summary>
		/// Takes the element's control out of its parent. For a tab page showing an image, the
		/// image is removed from the ImageList and the other pages that have images look up their
		/// indices again by Name, because the removal shifts later images down.
		/// </summary>
		private void RemoveElement(DesignElement designElement)
		{
			Control control = GetControl(designElement.Id);
			if (control != null)
			{
				var page = control as TabPage;
				if (page != null && page.ImageIndex >= 0)
				{
					var tabs = control.Parent as TabControl;
					if (tabs != null) tabs.ImageList.Images.RemoveByKey(designElement.Id);

					foreach (TabPage tabPage in tabs.TabPages)
					{
						if (tabPage.Name!=designElement.Id && tabPage.ImageIndex >= 0)
							tabPage.ImageIndex = tabs.ImageList.Images.IndexOfKey(tabPage.Name);
					}
				}
				control.Parent.Controls.Remove(control);
			}
		}

		/// <summary>
		/// Undo and redo end with an overlay repaint so the selection marks match the restored
		/// layout.
		/// </summary>
		private void m_Document_EndRedo(object sender, EventArgs e)
		{
			m_overlay.Invalidate();
		}

		private void m_Document_EndUndo(object sender, EventArgs e)
		{
			m_overlay.Invalidate();
		}

		/// <summary>
		/// Menus are held by the overlay, which covers the panel and so receives the clicks.
		/// </summary>
		public override ContextMenu ContextMenu
		{
			get
			{
				return m_overlay.ContextMenu;
			}
			set
			{
				m_overlay.ContextMenu = value;
			}
		}
		
		public override ContextMenuStrip ContextMenuStrip
		{
			get
			{
				return m_overlay.ContextMenuStrip;
			}
			set
			{
				m_overlay.ContextMenuStrip = value;
			}
		}

		/// <summary>
		/// Converts a screen point into the surface's client coordinates, the frame used by
		/// top-level elements.
		/// </summary>
		public Point PointToControlContainer(Point p)
		{
			return m_controlContainer.PointToClient(p);
		}
		
		/// <summary>
		/// Invalidated areas of the panel are passed on so the overlay repaints the same rectangle.
		/// </summary>
		protected override void OnInvalidated(InvalidateEventArgs e)
		{
			m_overlay.Invalidate(e.InvalidRect);
			base.OnInvalidated(e);
		}

		/// <summary>
		/// Plain arrows move the selection through the overlay; Shift+arrow resizes the selected
		/// elements by SizeDelta. keyData must match exactly, so other modifier combinations go to
		/// the base handler. Returning true marks the key as handled.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			switch (keyData)
			{
				case Keys.Up:
				{
					m_overlay.MoveSelectionUp();
					return true;
				}
				case Keys.Down:
				{
					m_overlay.MoveSelectionDown();
					return true;
				}
				case Keys.Left:
				{
					m_overlay.MoveSelectionLeft();
					return true;
				}
				case Keys.Right:
				{
					m_overlay.MoveSelectionRight();
					return true;
				}
				case Keys.Shift | Keys.Up:
				{
					ChangeSize(Direction.Vertical, -SizeDelta);
					return true;
				}
				case Keys.Shift | Keys.Down:
				{
					ChangeSize(Direction.Vertical, +SizeDelta);
					return true;
				}
				case Keys.Shift | Keys.Left:
				{
					ChangeSize(Direction.Horizontal, -SizeDelta);
					return true;
				}
				case Keys.Shift | Keys.Right:
				{
					ChangeSize(Direction.Horizontal, +SizeDelta);
					return true;
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Empty when nothing or only the surface is the main selection. Otherwise it holds every
		/// overlay-selected control's Tag as an element, in a new array on each call.
		/// </summary>
		public DesignElement[] SelectedElements
		{
			get
			{
				if (SelectedMain != null)
				{
					Control[] selectedControls = m_overlay.SelectedControls;
					var elements = new DesignElement[selectedControls.Length];
					for (int i = 0; i < selectedControls.Length; i++)
                        elements[i] = (DesignElement)selectedControls[i].Tag;
					return elements;
				}
				else
					return new DesignElement[] {};
			}
		}
		
		/// <summary>
		/// Null when there is no main selection or the surface itself is selected.
		/// </summary>
		public DesignElement SelectedMain
		{
			get
			{
				return 
                     (m_overlay.MainSelection == null 
				   || m_overlay.MainSelection == m_controlContainer)
					? null
					: (DesignElement)m_overlay.MainSelection.Tag;
			}
		}

        /// <summary>
        /// Setting it affects only later View text updates; text already on controls is not
        /// refreshed here.
        /// </summary>
        public Language Dictionary {
            get { return m_dictionary; }
            set { m_dictionary = value; }
        }

        /// <summary>
        /// x and y are in this panel's client coordinates and are mapped to the surface through
        /// screen coordinates.
        /// </summary>
        public bool CanAddDesignElementToPoint(int x, int y)
        {
			Point surfacePoint = m_controlContainer.PointToClient(PointToScreen(new Point(x, y)));
			return GetContainerControlAtPoint(surfacePoint.X, surfacePoint.Y) != null;
        }

		/// <summary>
		/// Precondition: CanAddDesignElementToPoint(x, y) is true, because the container found here
		/// is used without a null check. The element's position becomes the point in that
		/// container's client coordinates, and it is inserted at index 0, the front.
		/// </summary>
		public void AddDesignElement(DesignElement elem, int x, int y)
		{
			Point surfacePoint = m_controlContainer.PointToClient(PointToScreen(new Point(x, y)));
			Control container = GetContainerControlAtPoint(surfacePoint.X, surfacePoint.Y);
			Point p = container.PointToClient(PointToScreen(new Point(x, y)));
			elem.X = p.X;
			elem.Y = p.Y;
			((IElementContainer)container.Tag).Elements.Insert(0, elem);
		}

		/// <summary>
		/// Without parent, elem.X and elem.Y are read as surface coordinates to find the deepest
		/// container there. A null container leaves the element unadded.
		/// </summary>
		public void AddDesignElement(DesignElement elem, Control parent = null)
		{
			Control container;
			if (parent == null)
				container = GetContainerControlAtPoint(elem.X, elem.Y);
			else
				container = parent;

			if (container == null)
				return;

			// A tab set placed exactly at the top-left of the tab control that owns the target
			// page goes into that tab control's own container instead, beside it rather than
			// inside its page.
			if (elem is DesignTabs && container is TabPage && elem.X == container.Parent.Left && elem.Y == container.Parent.Top)
			{
				container = container.Parent.Parent;
			}
			((IElementContainer)container.Tag).Elements.Insert(0, elem);
		}

		/// <summary>
		/// Descends from the surface through the nested containers that hold the point. At each
		/// level, the first child that is a ScrollPanel, or a TabControl with a selected tab, and
		/// whose bounds contain the point becomes the new parent; for a TabControl that is its
		/// selected page. This repeats until no child contains the point. Returns null for points
		/// outside the surface.
		/// </summary>
		public Control GetContainerControlAtPoint(int x, int y)
		{
			if (!m_controlContainer.ClientRectangle.Contains(x, y))
				return null;
			// The point is carried as a screen point so it can be converted into each level's
			// client coordinates.
			Point screenPoint = m_controlContainer.PointToScreen(new Point(x, y));
			Control parent = m_controlContainer;
			Point point;
			bool isContained;
			do
			{
				point = parent.PointToClient(screenPoint);
				isContained = false;
				foreach (Control control in parent.Controls)
				{
					if ((control is TabControl && ((TabControl)control).SelectedTab != null) || control is ScrollPanel)
					{
						Rectangle rectangle = control.Bounds;
						if (rectangle.Contains(point))
						{
                            if (control is TabControl)
                                parent = ((TabControl)control).SelectedTab;
                            else
                                parent = control;

							isContained = true;
							break;
						}
					}
				}
			} while (isContained);
			return parent;
		}

		/// <summary>
		/// Tab pages are never added to the overlay selection.
		/// </summary>
		public void AddToSelection(DesignElement element)
		{
			if (element is DesignTabPage) return;
			Control control = GetControl(element.Id);
			if (control != null)
				m_overlay.AddToSelection(control);
		}

		/// <summary>
		/// Selects the page in its TabControl while the control is disabled, then restores its
		/// previous Enabled state.
		/// </summary>
		public void ActivateTab(string tabId)
		{
			var page = GetControl(tabId) as TabPage;
			if (page != null)
			{
				var tabControl = (TabControl) page.Parent;
				bool status = tabControl.Enabled;
				tabControl.Enabled = false;
				tabControl.SelectedTab = page;
				tabControl.Enabled = status;
			}
		}

		/// <summary>
		/// Elements with no control are ignored.
		/// </summary>
		public void RemoveFromSelection(DesignElement element)
		{
			Control control = GetControl(element.Id);
			if (control != null)
				m_overlay.RemoveFromSelection(control);
		}

		public void ClearSelection()
		{
			m_overlay.ClearSelection();
		}

		/// <summary>
		/// Scrolls this panel so the element's control is in view; an Id with no control does
		/// nothing.
		/// </summary>
		public void ScrollToDesignElement(DesignElement element)
		{
			Control control = GetControl(element.Id);
			if (control == null)
				return;
			ScrollControlIntoView(control);
		}

		// arrow keys handler
		private void ChangeSize(Direction direction, int delta)
		{
			// Shrinking is allowed only while the size stays at least 1: with delta -1, a width of
			// 1 fails the test 1 > 1 and stays unchanged, while a width of 5 becomes 4. Growing
			// has no limit. All changes form one undo action.
			Document.BeginUndoAction();
			foreach (DesignElement element in SelectedElements)
			{
				switch (direction)
                {
                    case Direction.Horizontal:
                        if (delta > 0 || element.Width > -delta)
                            element.Width += delta;
				        break;
                    case Direction.Vertical:
				        if (delta > 0 || element.Height > -delta)
				            element.Height += delta;
				        break;
				}
			}
			Document.EndUndoAction();
			m_overlay.Invalidate();
		}

		/// <summary>
		/// Moves every other selected element to the main selection's left edge; the main element
		/// stays put. A main selection is required.
		/// </summary>
		public void AlignLeft()
		{
			Document.BeginUndoAction();
			foreach (DesignElement designElement in SelectedElements.Where(designElement => designElement != SelectedMain))
				designElement.X = SelectedMain.X;
			Document.EndUndoAction();
			m_overlay.Invalidate();
		}

		public void AlignRight()
		{
			Document.BeginUndoAction();
			// Right edges line up: a main element at X 100 with width 50 has its right edge at
			// 150, so an element of width 30 gets X 120.
			foreach (DesignElement designElement in SelectedElements.Where(designElement => designElement != SelectedMain))
				designElement.X = SelectedMain.X + SelectedMain.Width - designElement.Width;
			Document.EndUndoAction();
			m_overlay.Invalidate();
		}

		public void AlignTop()
		{
			Document.BeginUndoAction();
			foreach (DesignElement designElement in SelectedElements.Where(designElement => designElement != SelectedMain))
				designElement.Y = SelectedMain.Y;
			Document.EndUndoAction();
			m_overlay.Invalidate();
		}

		public void AlignBottom()
		{
			Document.BeginUndoAction();
			foreach (DesignElement designElement in SelectedElements.Where(designElement => designElement != SelectedMain))
				designElement.Y = SelectedMain.Y + SelectedMain.Height - designElement.Height;
			Document.EndUndoAction();
			m_overlay.Invalidate();
		}

		public void CenterHor()
		{
			// The centres use integer division: a main element at X 100 with width 51 gives x =
			// 125, and an element of width 30 gets X = 125 - 15 = 110.
			int x = SelectedMain.X + SelectedMain.Width / 2;
			Document.BeginUndoAction();
		    foreach (DesignElement designElement in SelectedElements.Where(designElement => designElement != SelectedMain))
		        designElement.X = x - designElement.Width / 2;
		    Document.EndUndoAction();
			m_overlay.Invalidate();
		}

		public void CenterVert()
		{
			// Same as CenterHor on the vertical axis, using Y and Height.
			int y = SelectedMain.Y + SelectedMain.Height / 2;
			Document.BeginUndoAction();
            foreach (DesignElement designElement in SelectedElements.Where(designElement => designElement != SelectedMain))
                designElement.Y = y - designElement.Height / 2;
            Document.EndUndoAction();
			m_overlay.Invalidate();
		}

		/// <summary>
		/// Widths are copied from the main selection; positions are unchanged.
		/// </summary>
		public void SameWidth()
		{
			Document.BeginUndoAction();
			foreach (DesignElement designElement in SelectedElements.Where(designElement => designElement != SelectedMain))
				designElement.Width = SelectedMain.Width;
			Document.EndUndoAction();
			m_overlay.Invalidate();
		}

		public void SameHeight()
		{
            Document.BeginUndoAction();
			foreach (DesignElement designElement in SelectedElements.Where(designElement => designElement != SelectedMain))
				designElement.Height = SelectedMain.Height;
			Document.EndUndoAction();
			m_overlay.Invalidate();
		}

		public void SameSize()
		{
			Document.BeginUndoAction();
			foreach (DesignElement designElement in SelectedElements.Where(designElement => designElement != SelectedMain))
			{
				designElement.Width = SelectedMain.Width;
				designElement.Height = SelectedMain.Height;
			}
			Document.EndUndoAction();
			m_overlay.Invalidate();
		}
		/// <summary>
		/// Spreads the selected elements along one axis so the gaps between neighbours are equal,
		/// keeping the first element in place. At least one element must be selected; with only
		/// one, nothing moves.
		/// </summary>
		private void MakeSpacingEqual(bool horizontal)
		{
			Func<DesignElement, int> getBeginPosition = horizontal ? (Func<DesignElement, int>)(e => e.X)
				: e => e.Y;
			Func<DesignElement, int> getLength = horizontal ? (Func<DesignElement, int>)(e => e.Width)
				: e => e.Height;
			Func<DesignElement, int> getEndPosition = e => getBeginPosition(e) + getLength(e);
			Action<DesignElement, int> setBeginPosition = horizontal 
				? (Action<DesignElement, int>)((e, value) =>
				{
					// An element whose new start lies at or past the surface edge is dropped from
					// the selection and removed from the document instead of being moved.
					if (value < m_controlContainer.Width)
					{
						e.X = value;
					}
					else
					{
						m_overlay.RemoveFromSelection(GetControl(e.Id));
						e.Remove();
					}
				})
				: (e, value) => {
									if (value < m_controlContainer.Height)
									{
										e.Y = value;
									}
									else
									{
										m_overlay.RemoveFromSelection(GetControl(e.Id));
                                        e.Remove();
									}
								};


			Document.BeginUndoAction();
			// Elements are ordered by their start. The span runs from the first start to the last
			// element's end, and what remains after subtracting all lengths is the spacing to
			// share out.
			var elements = SelectedElements
				.OrderBy(element => getBeginPosition(element))
				.ToArray();
			DesignElement minimumElement = elements[0];
			DesignElement maximumElement = elements[elements.Length - 1];
			int remainingSpacing = getEndPosition(maximumElement) - getBeginPosition(minimumElement) - elements.Sum(element => getLength(element));
			// Overlapping elements can make the spacing negative; it is then treated as 0, so
			// elements are packed end to end.
			if (remainingSpacing < 0)
				remainingSpacing = 0;
			int remainingItemCount = elements.Length - 1;
			int position = horizontal ? elements[0].X : elements[0].Y;
			setBeginPosition(elements[0], position);
			for (int i = 1; i < elements.Length; ++i)
			{
				// Each gap takes the remaining spacing divided by the gaps left, so any remainder
				// goes to later gaps. Example: X 0 width 10, X 30 width 10, X 100 width 20 gives
				// spacing 120 - 0 - 40 = 80; the second element gets X 10 + 40 = 50 and the third
				// 60 + 40 = 100. A spacing of 7 over 2 gaps gives 3, then 4.
				int offset = remainingSpacing / remainingItemCount;
				// Uses the previous element's end after that element has been moved.
				setBeginPosition(elements[i], getEndPosition(elements[i - 1]) + offset);
				remainingSpacing -= offset;
				--remainingItemCount;
			}
			Document.EndUndoAction();
			m_overlay.Invalidate();
		}

		public void MakeHorizontalSpacingEqual()
		{
			MakeSpacingEqual(true);
		}

		public void MakeVerticalSpacingEqual()
		{
			MakeSpacingEqual(false);
		}

		/// <summary>
		/// Moves each selected element to index 0 of its container, the front, in one undo action,
		/// then reselects it and brings its control to front. Elements are handled in selection
		/// order, so the last one handled ends up frontmost.
		/// </summary>
		public void BringToFrontSelection()
		{
			Document.BeginUndoAction();
            // The selection is captured before ClearSelection empties the overlay's selection.
            DesignElement[] lastSelection = (DesignElement[])SelectedElements.Clone();
			ClearSelection();
            foreach (DesignElement designElement in lastSelection)
            {
                IElementContainer parent = designElement.Parent;
                designElement.Remove();
                parent.Elements.Insert(0, designElement);
                Control control = GetControl(designElement.Id);
                if (control != null)
                {
                    m_overlay.AddToSelection(control);
                    control.BringToFront();
                }
            }

            Document.EndUndoAction();
			m_overlay.Invalidate();
		}

		/// <summary>
		/// Appends each selected element to the end of its container, the back, then reselects it
		/// and sends its control to back.
		/// </summary>
		public void SendToBackSelection()
		{
			Document.BeginUndoAction();
            DesignElement[] lastSelection = (DesignElement[])SelectedElements.Clone();
			ClearSelection();
            foreach (DesignElement designElement in lastSelection)
            {
                IElementContainer parent = designElement.Parent;
                designElement.Remove();
                parent.Elements.Add(designElement);
                Control control = GetControl(designElement.Id);
                if (control != null)
                {
                    m_overlay.AddToSelection(control);
                    control.SendToBack();
                }
            }
            Document.EndUndoAction(); 
			m_overlay.Invalidate();
		}

        /// <summary>
        /// Renames the first control under the surface named oldId and repaints; no match leaves
        /// everything unchanged.
        /// </summary>
        private void RenameControl(string oldId, string newId) {
            var c = m_controlContainer.Controls.Find(oldId, true);
            if (c.Length > 0) {
                c[0].Name = newId;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Context help comes from the main selected element when it supports it; otherwise null.
        /// </summary>
        public HelpCommand GetCommand()
        {
            if (SelectedMain != null && SelectedMain is ISupportsContextHelp) 
            {
                var client = SelectedMain as ISupportsContextHelp;
                return client.GetCommand();
            }
            return null;
        }
        #region mooving

        /// <summary>
        /// Ends any drag or resize tracking the overlay is doing.
        /// </summary>
        public void StopDesignElementsMooving()
		{
			m_overlay.StopTrack(null);
		}

        #endregion
    }
}
