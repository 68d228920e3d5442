/*
 * Holds static, application-wide IGlobalCommand instances, grouped by editor kind, that act on
 * whichever editor EditorsManager reports as active. GlobalCommandForEditor<TEditor> runs a stored
 * action and makes CanExecute true only while the active editor is a TEditor, recomputing this on
 * every ActiveEditorChanged. GlobalCommandForEditorReflection<TEditor> finds an execute method, an
 * optional availability property and an optional change event on TEditor by name, calls the method
 * on the active editor, and moves its event subscription from the old active editor to the new
 * one. GlobalBookmarksCommand instead follows Bookmarks.Current and requires only that an
 * ICodeEditor is active.
 */
using Configurator.UI.Forms;
using Configurator.UI.Utils.Editors;
using System;
using System.Reflection;

namespace Configurator.UI.Utils.GlobalCommands
{
    /// <summary>
    /// The fields of each nested class are built no later than the first read of one of them, and
    /// every constructor subscribes to static events at that moment.
    /// </summary>
    static class GlobalCommands
    {
        /// <summary>
        /// The two sort commands share one availability property and change event; collapse and
        /// expand pass only a method name, so they are available whenever an ITreeViewEditor is
        /// active.
        /// </summary>
        public static class TreeViewEditor
        {
            public static readonly IGlobalCommand SortChildNodesInAlphabeticalOrder = new GlobalCommandForEditorReflection<ITreeViewEditor>(nameof(ITreeViewEditor.SortChildNodesInAlphabeticalOrder), nameof(ITreeViewEditor.CanSortChildNodes), nameof(ITreeViewEditor.CanSortChildNodesChanged));
            public static readonly IGlobalCommand SortChildNodesInReverseAlphabeticalOrder = new GlobalCommandForEditorReflection<ITreeViewEditor>(nameof(ITreeViewEditor.SortChildNodesInReverseAlphabeticalOrder), nameof(ITreeViewEditor.CanSortChildNodes), nameof(ITreeViewEditor.CanSortChildNodesChanged));
            public static readonly IGlobalCommand CollapseChildrenNodes = new GlobalCommandForEditorReflection<ITreeViewEditor>(nameof(ITreeViewEditor.CollapseChildrenNodes));
            public static readonly IGlobalCommand ExpandChildrenNodes = new GlobalCommandForEditorReflection<ITreeViewEditor>(nameof(ITreeViewEditor.ExpandChildrenNodes));
        }

        public static class CodeEditor
        {
            public static readonly IGlobalCommand DecreaseIndent = new GlobalCommandForEditorReflection<ICodeEditor>(nameof(ICodeEditor.DecreaseIndent));
            public static readonly IGlobalCommand IncreaseIndent = new GlobalCommandForEditorReflection<ICodeEditor>(nameof(ICodeEditor.IncreaseIndent));

            public static readonly IGlobalCommand Comment = new GlobalCommandForEditorReflection<ICodeEditor>(nameof(ICodeEditor.Comment), nameof(ICodeEditor.CanComment), nameof(ICodeEditor.CanCommentChanged));
            public static readonly IGlobalCommand Uncomment = new GlobalCommandForEditorReflection<ICodeEditor>(nameof(ICodeEditor.Uncomment), nameof(ICodeEditor.CanUncomment), nameof(ICodeEditor.CanUncommentChanged));

            /// <summary>
            /// GoToLine calls MainForm instead of an editor method, so its availability depends
            /// only on an ICodeEditor being active.
            /// </summary>
            public static readonly IGlobalCommand GoToLine = new GlobalCommandForEditor<ICodeEditor>(() => MainForm.ShowGoToLineForm());
            public static readonly IGlobalCommand CollapseAllCodeBlocks = new GlobalCommandForEditorReflection<ICodeEditor>(nameof(ICodeEditor.CollapseAllCodeBlocks));
            public static readonly IGlobalCommand ExpandAllCodeBlocks = new GlobalCommandForEditorReflection<ICodeEditor>(nameof(ICodeEditor.ExpandAllCodeBlocks));

            public static readonly IGlobalCommand ToUpperCase = new GlobalCommandForEditorReflection<ICodeEditor>(nameof(ICodeEditor.ToUpperCase), nameof(ICodeEditor.CanConvertToUpperCase), nameof(ICodeEditor.CanConvertToUpperCaseChanged));
            public static readonly IGlobalCommand ToLowerCase = new GlobalCommandForEditorReflection<ICodeEditor>(nameof(ICodeEditor.ToLowerCase), nameof(ICodeEditor.CanConvertToLowerCase), nameof(ICodeEditor.CanConvertToLowerCaseChanged));

            public static readonly IGlobalCommand ToggleBookmark = new GlobalCommandForEditorReflection<ICodeEditor>(nameof(ICodeEditor.ToggleBookmark));
            public static readonly IGlobalCommand Format = new GlobalCommandForEditorReflection<ICodeEditor>(nameof(ICodeEditor.Format));

            /// <summary>
            /// These commands ignore the editor's own state and follow Bookmarks.Current; see
            /// GlobalBookmarksCommand.
            /// </summary>
            public static readonly IGlobalCommand GoToNextBookmarkGlobal = new GlobalBookmarksCommand(Bookmarks.GoToNextBookmark);

            public static readonly IGlobalCommand GoToPreviousBookmarkGlobal = new GlobalBookmarksCommand(Bookmarks.GoToPreviousBookmark);

            public static readonly IGlobalCommand GoToNextLocalBookmarkGlobal = new GlobalBookmarksCommand(Bookmarks.GoToNextLocalBookmark);

            public static readonly IGlobalCommand GoToPreviousLocalBookmarkGlobal = new GlobalBookmarksCommand(Bookmarks.GoToPrevLocalBookmark);

            public static readonly IGlobalCommand ClearBookmarksGlobal = new GlobalBookmarksCommand(Bookmarks.ClearAllBookmarks);
        }

        public static class DesignEditor
        {
            public static readonly IGlobalCommand AlignLeft = new GlobalCommandForEditorReflection<IDesignEditor>(nameof(IDesignEditor.AlignLeft), nameof(IDesignEditor.CanChangeControlsLayout), nameof(IDesignEditor.CanChangeControlsLayoutChanged));
        }

        private class GlobalBookmarksCommand : IGlobalCommand
        {
            private readonly Action _executeAction;

            /// <summary>
            /// The last value reported, so CanExecuteChanged fires only when the computed value
            /// actually changes.
            /// </summary>
            private bool _previousCanExecute;

            public GlobalBookmarksCommand(Action executeAction)
            {
                _executeAction = executeAction;
                _previousCanExecute = CanExecute;

                Bookmarks.CurrentIsEmptyChanged += (s, e) => TestCanExecuteChanged();
                EditorsManager.ActiveEditorChanged += (s, e) => TestCanExecuteChanged();
            }

            /// <summary>
            /// Runs on either source event. For example, with a non-empty current bookmark set,
            /// switching from a code editor to another editor turns the value false and raises the
            /// event once; a change that keeps the value raises nothing.
            /// </summary>
            private void TestCanExecuteChanged()
            {
                if (_previousCanExecute != CanExecute)
                    CanExecuteChanged?.Invoke(this, EventArgs.Empty);

                _previousCanExecute = CanExecute;
            }

            /// <summary>
            /// Runs the action without checking CanExecute.
            /// </summary>
            public void Execute() => _executeAction.Invoke();

            public bool CanExecute
            {
                get
                {
                    // A null Bookmarks.Current disables the command whatever editor is active.
                    if (Bookmarks.Current == null)
                        return false;

                    return !Bookmarks.Current.IsEmpty && EditorsManager.ActiveEditor is ICodeEditor;
                }
            }

            public event EventHandler CanExecuteChanged;
        }

        private class GlobalCommandForEditorReflection<TEditor> : GlobalCommandForEditor<TEditor>
            where TEditor : IEditor
        {
            private MethodInfo _executeMethod;
            private PropertyInfo _canExecuteProperty;

            private EventInfo _canExecuteChangedEvent;
            /// <summary>
            /// Kept as a single delegate instance so that RemoveEventHandler on the previous editor
            /// matches the handler that AddEventHandler attached; a fresh lambda would not be
            /// removed.
            /// </summary>
            private EventHandler _canExecuteChangedEventHandler;

            /// <summary>
            /// Execution reads EditorsManager.ActiveEditor at call time and invokes the
            /// parameterless method on it; Invoke throws if that editor is not a TEditor or if the
            /// method lookup returned null.
            /// </summary>
            private GlobalCommandForEditorReflection(MethodInfo executeMethod, PropertyInfo canExecuteProperty, EventInfo canExecuteChangedEvent)
                : base(() => executeMethod.Invoke(EditorsManager.ActiveEditor, null))
            {
                _executeMethod = executeMethod;
                _canExecuteProperty = canExecuteProperty;
                _canExecuteChangedEvent = canExecuteChangedEvent;
                _canExecuteChangedEventHandler = (s, e) => UpdateCanExecuteChanged();
            }

            /// <summary>
            /// Looks up members on TEditor by name. GetMethod throws AmbiguousMatchException for an
            /// overloaded name, and a null property or event name leaves that member null, so
            /// availability then depends only on the editor type.
            /// </summary>
            internal GlobalCommandForEditorReflection(string executeMethodName, string canExecutePropertyName = null, string canExecuteChangedEventName = null)
                : this(  typeof(TEditor).GetMethod(executeMethodName),
                         canExecutePropertyName == null ? null : typeof(TEditor).GetProperty(canExecutePropertyName),
                         canExecuteChangedEventName == null ? null : typeof(TEditor).GetEvent(canExecuteChangedEventName))
            {
            }

            /// <summary>
            /// Moves the subscription before recomputing: it unhooks the previous editor if that
            /// was a TEditor, hooks the new one, and then the base call reads the new editor's
            /// value through the overridden UpdateCanExecuteChanged.
            /// </summary>
            protected override void EditorsManager_ActiveEditorChanged(object sender, ActiveEditorChangedEventArgs e)
            {
                if (_canExecuteChangedEvent != null)
                {
                    if (e.PreviouslyActiveEditor is TEditor)
                        _canExecuteChangedEvent.RemoveEventHandler(e.PreviouslyActiveEditor, _canExecuteChangedEventHandler);

                    if (EditorsManager.ActiveEditor is TEditor)
                        _canExecuteChangedEvent.AddEventHandler(EditorsManager.ActiveEditor, _canExecuteChangedEventHandler);
                }

                base.EditorsManager_ActiveEditorChanged(sender, e);
            }

            /// <summary>
            /// Example: for Comment with an active ICodeEditor whose CanComment is false,
            /// CanExecute becomes false; for CollapseAllCodeBlocks, which has no property, any
            /// active ICodeEditor gives true. A non-bool property value makes the cast throw.
            /// </summary>
            protected override void UpdateCanExecuteChanged()
            {
                if (EditorsManager.ActiveEditor is TEditor)
                {
                    if (_canExecuteProperty == null)
                        CanExecute = true;
                    else
                        CanExecute = (bool)_canExecuteProperty.GetValue(EditorsManager.ActiveEditor, null);
                }
                else
                    CanExecute = false;
            }
        }

        /// <summary>
        /// Base command whose availability is only whether the active editor is a TEditor;
        /// subclasses refine this by overriding the two virtual methods.
        /// </summary>
        private class GlobalCommandForEditor<TEditor> : IGlobalCommand
            where TEditor : IEditor
        {
            private EventHandler _canExecuteChangedEventHandler;

            private Action _executeAction;

            /// <summary>
            /// Starts false and is first recomputed on the next ActiveEditorChanged, not in the
            /// constructor.
            /// </summary>
            private bool _canExecute;

            internal GlobalCommandForEditor(Action executeAction)
            {
                _executeAction = executeAction;
                _canExecuteChangedEventHandler = (s, e) => UpdateCanExecuteChanged();

                // Because the handler is virtual, a derived class's override receives these
                // events.
                EditorsManager.ActiveEditorChanged += EditorsManager_ActiveEditorChanged;
            }

            protected virtual void EditorsManager_ActiveEditorChanged(object sender, ActiveEditorChangedEventArgs e) => UpdateCanExecuteChanged();

            protected virtual void UpdateCanExecuteChanged() => CanExecute = EditorsManager.ActiveEditor is TEditor;

            public void Execute() => _executeAction.Invoke();

            public bool CanExecute
            {
                get => _canExecute;
                // Raises CanExecuteChanged only on a real change, so setting true twice in a row
                // raises it once.
                protected set
                {
                    if (_canExecute != value)
                    {
                        _canExecute = value;
                        OnCanExecuteChanged();
                    }
                }
            }

            protected virtual void OnCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);

            public event EventHandler CanExecuteChanged;
        }
    }
}
