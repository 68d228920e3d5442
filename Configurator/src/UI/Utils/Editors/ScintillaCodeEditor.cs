/*
 * Adapts an APEditControl to ICodeEditor, mostly by forwarding calls to the control. On
 * construction it finds the ModuleDocument for the control's module and restores that module's
 * bookmarks. Bookmarks are written back through Bookmarks.UpdateFromEditor on every bookmark
 * change and when the window closes. Control events are relayed as capability-change events. Text
 * replacements are queued between BeginReplace and EndReplace, merged into one edit and wrapped in
 * one undo action.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System;
using System.Windows.Forms;
using Configurator.Configuration.Design;
using Configurator.UI.Components.CodeEditor;
using Configurator.UI.Utils.EditorDocuments;
using Configurator.UI.Utils.L9Structures;

namespace Configurator.UI.Utils.Editors {
    class ScintillaCodeEditor : ICodeEditor {
        APEditControl _control;
        ModuleDocument _document;

        public ScintillaCodeEditor(APEditControl control, Form window) {
            _control = control;
			control.SelectionOrTextChanged += control_SelectionOrTextChanged;
			control.HasBookmarksChanged += (o, e) => OnHasBookmarksChanged();
            control.ModuleStructure.Updated += (o, e) => OnFunctionCollectionChanged();

            // FirstOrDefault yields null when no ModuleDocument matches this module, and the
            // bookmark loop below dereferences it, so such a document must exist before the editor
            // is created.
            _document =
                (from doc in EditorDocumentsManager.AllDocuments.OfType<ModuleDocument>()
                 where doc.Module == control.ConfigurationModule
                 select doc).FirstOrDefault();
            // load bookmarks
		    foreach (int line in Bookmarks.Current.ForModule(_document.Module)) {
			    _control.SetBookmark(line);
		    }
            // Bookmarks are written back when the window closes, so the last state of this editor
            // is kept.
            window.FormClosing += window_FormClosing;
		}
	    void window_FormClosing(object sender, FormClosingEventArgs e) {
	        Bookmarks.UpdateFromEditor(this);
	    }

		/// <summary>
		/// A selection or text change may alter every selection-dependent capability, so all five
		/// events are raised each time, even those whose value is constant.
		/// </summary>
		void control_SelectionOrTextChanged(object sender, EventArgs e) {
			OnCanCommentChanged();
			OnCanUncommentChanged();
			OnCurrentFunctionChanged();
		    OnCanConvertToLowerCaseChanged();
		    OnCanConvertToUpperCaseChanged();
		}


        #region ICodeEditor Members

        // Module Structure
        public string EditingModuleName {
            get {
                return _control.Module;
            }
        }
        public bool FindLocalVariable(string text, string variable, IEnumerable<string> funcParameters) {
            return _control.ModuleStructure.findLocalVariable(text, variable, funcParameters);
        }

        // Searching
        public int GetSelectionStart() {
            // SelectSubstring sets the end before the start, which can leave SelectionStart after
            // SelectionEnd. Min here and Abs below normalize that.
            return Math.Min(_control.SelectionStart, _control.SelectionEnd);
        }
        public int GetSelectionLength() {
            return Math.Abs(_control.SelectionLength);
        }
        public int GetTextLength() {
            return _control.TextLength;
        }
        public bool SelectSubstring(int start, int length) {
            // Returns false without moving anything when the range falls outside the text.
            if (start < 0 || start + length > _control.TextLength) {
                return false;
            } else {
                // find a start line
                int line = _control.LineFromCharacterPosition(start);

                // scroll line to the middle of the editor
                _control.EnsureVisible(line);
                _control.ScrollToLine(Math.Max(0, line - _control.LinesOnScreen / 2), true);

                _control.SelectionEnd = start;
                _control.SelectionStart = start + length;
                _control.ScrollToCaret();
                return true;
            }
        }

        // Replacing
        private void ReplaceSubstringNow(int start, int length, string replaceString) {
            // Validates the range, replaces it through the control's selection, then puts the old
            // selection back.
            if (start < 0) throw new ArgumentOutOfRangeException("start", "Start position could not be less than zero");
            if (start + length > _control.TextLength) throw new ArgumentOutOfRangeException("length", "Start + length could not be greater than length of text");
            if (replaceString == null) throw new ArgumentNullException("replaceString");

            int selectionStart = _control.SelectionStart;
            int selectionEnd = _control.SelectionEnd;

            _control.SelectionStart = start;
            _control.SelectionEnd = start + length;
            _control.Selection.Range.Text = replaceString;

            // The old selection is restored as raw positions, and only when both ends still lie
            // inside the changed text. Otherwise the selection stays where the replacement put it.
            if (selectionStart < _control.TextLength && selectionEnd < _control.TextLength) {
                // restore selection interval
                _control.SelectionStart = selectionStart;
                _control.SelectionEnd = selectionEnd;
            }
        }

        class ReplaceOperation {
            public readonly int Position;
            public readonly int Length;
            public readonly string NewText;
            int EndPosition { get { return Position + Length; } }
            int NewLength { get { return NewText.Length; } }

            public ReplaceOperation(int position, int length, string newText) {
                Position = position;
                Length = length;
                NewText = newText;
            }

            /// <summary>
            /// Merges queued operations into one replacement that covers all of them. Each position
            /// is read against the text as already changed by the earlier operations. start tracks
            /// the leftmost position, oldTextEnd the covered end in the original text and
            /// newTextEnd the same end in the changed text.
            /// </summary>
            public static ReplaceOperation Combine(IEnumerable<ReplaceOperation> operations, Func<int, int, string> getTextFragmentByPositionAndLength) {
                operations = operations.ToList();
                var first = operations.FirstOrDefault();
                if (first == null) {
                    return new ReplaceOperation(0, 0, "");
                }
                int start = first.Position;
                int oldTextEnd = start + first.Length;
                int newTextEnd = start + first.NewText.Length;

                foreach(var operation in operations.Skip(1)) {
                    if (operation.Position < start) {
                        start = operation.Position;
                    }
                    // delta is how far this operation reaches past the currently covered end. Both
                    // ends grow by it, then the new end moves by the operation's own length
                    // change.
                    int delta = operation.EndPosition - newTextEnd;
                    if (delta < 0) {
                        delta = 0;
                    }
                    oldTextEnd += delta;
                    newTextEnd += delta;
                    newTextEnd += operation.NewLength - operation.Length;
                }
                int length = oldTextEnd - start;
                // Example: on "aaaa bbbb cccc", (0,4,"x") then (7,4,"yy") give start 0, oldTextEnd
                // 14 and newTextEnd 9. The loop turns those 14 original characters into "x bbbb
                // yy", so the result is (0,14,"x bbbb yy").
                StringBuilder sb = new StringBuilder(getTextFragmentByPositionAndLength(start, length));
                foreach (var operation in operations) {
                    sb.Remove(operation.Position - start, operation.Length);
                    sb.Insert(operation.Position - start, operation.NewText);
                }

                return new ReplaceOperation(start, length, sb.ToString());

            }
        }
        /// <summary>
        /// Queue of the open replace batch; null means no batch is open.
        /// </summary>
        private List<ReplaceOperation> _replaceOperations;

        private bool IsInReplaceAction() {
            return _replaceOperations != null;
        }

        /// <summary>
        /// Outside a batch, the single operation gets its own Begin/End pair and is applied at once
        /// as one undo step. Inside a batch it only joins the queue until EndReplace.
        /// </summary>
        public void ReplaceSubstring(int start, int length, string replaceString) {
            bool replaceImmediately = false;
            if (!IsInReplaceAction()) {
                replaceImmediately = true;
                BeginReplace();
            }
            _replaceOperations.Add(new ReplaceOperation(start, length, replaceString));
            if (replaceImmediately) {
                EndReplace();
            }
        }
        public void BeginReplace() {
            // Batches cannot nest. The undo action opened here is closed in EndReplace.
            if (IsInReplaceAction()) {
                throw new InvalidOperationException("Could not begin new replace operation before old operation ends");
            }
            _control.BeginUndoAction();
            _replaceOperations = new List<ReplaceOperation>();
        }
        public void EndReplace() {
            if (!IsInReplaceAction()) {
                throw new InvalidOperationException("No replace operation to end");
            }
            if (_replaceOperations.Count > 0) {
                // The whole batch becomes one text edit, so one undo step undoes all of it.
                var op = ReplaceOperation.Combine(_replaceOperations, GetText);
                ReplaceSubstringNow(op.Position, op.Length, op.NewText);
            }
            _replaceOperations = null;
            _control.EndUndoAction();
        }

        public void ScrollToPosition(int position) {
            ScrollToLine(_control.LineFromPosition(position));
        }

        public string GetText(int startPosition, int length) {
            // Converts a length into the end position that the control's GetText expects. Combine
            // uses this method to fetch text.
            return _control.GetText(startPosition, startPosition + length);
        }
        public string GetWordAtPosition(int position) {
            return _control.GetWordAtPosition(position);
        }

        // Code editing
        public bool CanComment {
            get { return true; }
        }
        public bool CanUncomment {
            get { return true; }
        }
        public bool HasBookmarks {
            get {
                return _control.HasBookmarks;
            }
        }
        public bool CanConvertToUpperCase {
            get {
                return _control.SelectionLength > 0;
            }
        }
        public bool CanConvertToLowerCase {
            get {
                return _control.SelectionLength > 0;
            }
        }

        private void OnCanCommentChanged() {
            if (CanCommentChanged != null)
                CanCommentChanged(this, EventArgs.Empty);
        }
        private void OnCanUncommentChanged() {
            if (CanUncommentChanged != null)
                CanUncommentChanged(this, EventArgs.Empty);
        }
		private void OnHasBookmarksChanged() {
			if (HasBookmarksChanged != null)
				HasBookmarksChanged(this, EventArgs.Empty);
			// Every bookmark change is also written back through Bookmarks.UpdateFromEditor, not
			// only when the window closes.
			Bookmarks.UpdateFromEditor(this);
		}

        private void OnCurrentFunctionChanged() {
            if (CurrentFunctionChanged != null)
                CurrentFunctionChanged(this, EventArgs.Empty);
		}
        private void OnFunctionCollectionChanged() {
            if (FunctionCollectionChanged != null)
                FunctionCollectionChanged(this, EventArgs.Empty);
        }
        private void OnCanConvertToUpperCaseChanged() {
            if (CanConvertToUpperCaseChanged != null)
                CanConvertToUpperCaseChanged(this, EventArgs.Empty);
        }
        private void OnCanConvertToLowerCaseChanged() {
            if(CanConvertToLowerCaseChanged != null)
                CanConvertToLowerCaseChanged(this, EventArgs.Empty);
        }

        public event EventHandler CanCommentChanged;
        public event EventHandler CanUncommentChanged;
		public event EventHandler HasBookmarksChanged;
		public event EventHandler CurrentFunctionChanged;
        public event EventHandler FunctionCollectionChanged;
        public event EventHandler CanConvertToUpperCaseChanged;
        public event EventHandler CanConvertToLowerCaseChanged;

        public void Comment() {
            _control.CommentSelection();
        }
        public void Uncomment() {
            _control.UncommentSelection();
        }
        public void DecreaseIndent() {
            _control.DecreaseSelectionIndent();
        }
        public void IncreaseIndent() {
            _control.IncreaseSelectionIndent();
        }
		public void ToggleBookmark() {
            _control.ToggleBookmark();
        }
        public bool GoToNextBookmark() {
            return _control.GoToNextBookmark();
        }
        public bool GoToPreviousBookmark() {
            return _control.GoToPreviousBookmark();
        }
        public void ClearAllBookmarks() {
            _control.ClearAllBookmarks();
        }

        // Navigation
        public void ScrollToLine(int line) {
            _control.ScrollToLine(line, true);
        }
        public L9Module EditedModule {
            get { return _control.ModuleStructure; }
        }
        public L9MethodDefinition GetCurrentFunction() {
            // Picks the first function whose line range contains the cursor line. Returns null
            // when the cursor is outside every function.
            int line = _control.LineFromPosition(_control.CursorPosition); 
            return _control.FunctionDefinitions.FirstOrDefault(f => f.RelativeLocation.FirstLine <= line && f.RelativeLocation.LastLine >= line);
        }
        public IEnumerable<L9MethodDefinition> GetAllFunctions() {
            return _control.FunctionDefinitions.AsEnumerable();
        }
        public void GoToFunctionDefinition(L9MethodDefinition definition) {
            _control.GoToFunction(definition.Name, definition.RelativeLocation.FirstLine);
        }

        // Format
        public void CollapseAllCodeBlocks() {
            _control.CollapseAllFolding();
        }
        public void ExpandAllCodeBlocks() {
            _control.ExpandAllFolding();
        }
        public void ToUpperCase() {
            _control.ToUpperCase();
        }
        public void ToLowerCase() {
            _control.ToLowerCase();
        }

        public void Format() {
            _control.Format();
        }

		public void BeginEditEventHandler(EventProcedureTemplate handlerTemplate, string elementId) {
			L9MethodDefinition definition = _control.ModuleStructure.FindEventHandler(handlerTemplate, elementId);
			if (definition == null) {
				// A new handler is appended at the end of the module's functions area.
				int start = _control.ModuleStructure.GetFunctionsLocation().EndPosition;
				// If that position falls on the LF of a CRLF pair, it moves one past the LF so the
				// pair is not split and the new text goes after the whole line break.
				if (start < _control.TextLength && _control.Text[start] == '\n' && start > 0 && _control.Text[start - 1] == '\r') {
					++start;
				}
				// When text follows directly on the same line, a trailing line break keeps it off
				// the new handler's last line.
				bool addNewLine = _control.TextLength > start && _control.Text[start] != '\n' && _control.Text[start] != '\r';

				// Two leading line breaks leave a blank line between the previous code and the new
				// handler.
				string eventProc = "\r\n\r\n" + handlerTemplate.GetFunctionDescription(elementId);
				if (addNewLine) {
					eventProc += "\r\n";
				}

				// The insert is one undo step, and the handler is looked up again afterwards so
				// the editor can navigate to it.
				_control.BeginUndoAction();
				_control.SelectionStart = _control.SelectionEnd = start;
				_control.AddText(eventProc, false, false);
				_control.EndUndoAction();
				definition = _control.ModuleStructure.FindEventHandler(handlerTemplate, elementId);
			}
			GoToFunctionDefinition(definition);
		}

		public List<int> BookmarkedLineNumbers {
			// ToList hands out a copy, so callers cannot change the control's bookmarks through
			// it.
			get { return _control.Bookmarks.ToList(); }
		}

        public IEditorDocument EditedDocument {
            get { return _document; }
        }
        #endregion
    }
}
