/*
 * Tracks which editor is active across the main window's MDI children. Each activation moves the
 * event subscription to the new child's container window, then asks that window for its active
 * editor and raises ActiveEditorChanged with the previous editor. The static constructor hooks
 * into the main form at once if it exists, or else when the form is created.
 */
using Configurator.UI.Utils.EditorDocuments;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Configurator.UI.Utils.Editors {
    public class ActiveEditorChangedEventArgs : EventArgs {
        public IEditor PreviouslyActiveEditor { get; private set; }
        public ActiveEditorChangedEventArgs(IEditor previouslyActiveEditor) {
            PreviouslyActiveEditor = previouslyActiveEditor;
        }
    }

    /// <summary>
    /// Controls objects that provide editing functionality to editing forms and controls
    /// </summary>
    internal static class EditorsManager {
        private static IEditor _activeEditor;
        private static IEditorContainerWindow _activeWindow;


        static EditorsManager() {
            if (Forms.MainForm.Current != null) {
                OnMainFormCreated();
            } else {
                Forms.MainForm.FormCreated += (o, e) => OnMainFormCreated();
            } 
        }
        private static void OnMainFormCreated() {
            Forms.MainForm.Current.MdiChildActivate += (o, e) => OnActiveWindowChanged();
        }
        private static void OnActiveWindowChanged() {
            // Unsubscribe from the old window first, so its later editor changes no longer drive
            // the global state.
            if (_activeWindow != null) {
                _activeWindow.ActiveEditorChanged -= activeWindow_ActiveEditorChanged;
            }
            // A child that is not an editor container gives null here, which clears the active
            // editor.
            _activeWindow = Forms.MainForm.Current.ActiveMdiChild as IEditorContainerWindow;
            if (_activeWindow != null) {
                _activeWindow.ActiveEditorChanged += activeWindow_ActiveEditorChanged;
            }
            OnActiveEditorChanged();
        }
        private static void activeWindow_ActiveEditorChanged(object sender, EventArgs e) {
            OnActiveEditorChanged();
        }

        private static void OnActiveEditorChanged() {
            IEditor previousEditor = _activeEditor;
            _activeEditor = _activeWindow == null ? null : _activeWindow.GetActiveEditor();
            // Raised even when the editor did not change. The sender is the container window and
            // may be null.
            if(ActiveEditorChanged != null)
                ActiveEditorChanged(_activeWindow, new ActiveEditorChangedEventArgs(previousEditor));
        }
        public static IEditor ActiveEditor {
            get { return _activeEditor; }
        }
        public static IEditorContainerWindow ActiveEditorContainer {
            get { return _activeWindow; }
        }

		public static IEnumerable<IEditor> GetAllEditors() {
			// Returns an empty list before the main form exists. Otherwise only children that are
			// editor containers contribute, and the result is a materialized list.
			if (Forms.MainForm.Current == null)
				return new List<IEditor>();
			return Forms.MainForm.Current.MdiChildren.Where(f => f is IEditorContainerWindow)
					   .Cast<IEditorContainerWindow>().
					   SelectMany(w => w.GetAllEditors()).ToList();
        }

        public static event EventHandler<ActiveEditorChangedEventArgs> ActiveEditorChanged;

        public static object Invoke(Delegate method) {
            return Forms.MainForm.Current.Invoke(method);
        }
    }
}
