/*
 * Wraps a DesignEditorControl as an IDesignEditor and passes every alignment, centring, sizing and
 * spacing command straight to the control. Layout commands count as available only while more than
 * one element is selected. The control's SelectionChanged event is relayed as
 * CanChangeControlsLayoutChanged.
 */
using System;
using Configurator.Configuration.Components.DesignEditor;
using Configurator.UI.Utils.EditorDocuments;

namespace Configurator.UI.Utils.Editors {
    public class DesignEditor : IDesignEditor {
        private DesignEditorControl _editorControl;

        public DesignEditor(DesignEditorControl editorControl) {
            _editorControl = editorControl;
            // Raised on every selection change, even when the multi-selection state stays the
            // same, so listeners should re-read CanChangeControlsLayout.
            _editorControl.SelectionChanged += (s, e) => OnCanChangeControlsLayoutChanged();
        }

        #region IDesignEditor Members

        public bool CanChangeControlsLayout {
            // Example: with one element selected this is false, and with two or more it is true.
            get { return _editorControl.SelectedElements.Length > 1; }
        }

        public event EventHandler CanChangeControlsLayoutChanged;
        protected virtual void OnCanChangeControlsLayoutChanged() {
            if (CanChangeControlsLayoutChanged != null)
                CanChangeControlsLayoutChanged(this, EventArgs.Empty);
        }

        #endregion

        #region IDesignEditor Members


        public void AlignLeft() {
            _editorControl.AlignLeft();
        }

        public void AlignRight() {
            _editorControl.AlignRight();
        }

        public void AlignTop() {
            _editorControl.AlignTop();
        }

        public void AlignBottom() {
            _editorControl.AlignBottom();
        }

        public void CenterHorizontally() {
            _editorControl.CenterHor();
        }

        public void CenterVertically() {
            _editorControl.CenterVert();
        }

        public void SameWidth() {
            _editorControl.SameWidth();
        }

        public void SameHeight() {
            _editorControl.SameHeight();
        }

        public void SameSize() {
            _editorControl.SameSize();
        }

        public void MakeHorizontalSpacingEqual() {
            _editorControl.MakeHorizontalSpacingEqual();
        }

        public void MakeVerticalSpacingEqual() {
            _editorControl.MakeVerticalSpacingEqual();
        }

        #endregion

        #region IEditor Members

        public IEditorDocument EditedDocument {
            // Always null, so callers asking for the edited document must handle a null.
            get { return null; }
        }

        #endregion
    }
}
