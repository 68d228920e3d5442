namespace Configurator.UI.Components.CodeEditor
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Web;
    using System.Windows.Forms;
    using Compilation;
    using Configurator.Configuration;
    using Configurator.Configuration.Components.PrintFormEditor;
    using Configurator.Properties;
    using Resources = Configurator.Properties.Resources;
    using Configurator.UI.Forms;
    using Configurator.UI.Utils;
    using Configurator.UI.Utils.EditorDocuments;
    using Configurator.UI.Utils.GlobalCommands;
    using Configurator.UI.Utils.L9Structures;
    using Configurator.UI.Utils.ProgramElements;
    using Configurator.Utils;
    using L9Analysis;
    using ScintillaNet;
    // ReSharper disable UnusedMember.Local

    public class APEditControl : Scintilla, ISupportsContextHelp
    {
        private const int MarkBookmark = 2;
        private L9MethodDefinition _currentFunction;
        #region Text fields

        private const string APKeyWords0 = "if если then тогда " +
                                           "elsif иначеесли endif конецесли _if _если " +
                                           "dict слов " +
                                           "for для each каждого in из to по while пока do цикл " +
                                           "enddo конеццикла " +
                                           "procedure процедура function функция " +
                                           "endprocedure конецпроцедуры endfunction конецфункции " +
                                           "var перем " +
                                           "goto перейти " +
                                           "return возврат " +
                                           "continue продолжить break прервать " +
                                           "and и or или not не " +
                                           "try попытка " +
                                           "except исключение raise вызватьисключение " +
                                           "endtry конецпопытки " +
                                           "new новый execute выполнить " +
                                           "export экспорт " +
                                           "val знач " +
                                           "else иначе";
        private const string APKeyWords1 = "true истина false ложь undefined неопределено";

        private const string APKeyWords2 = "функция function процедура procedure if если for для while пока";
        private const string APKeyWords3 = "endif конецесли enddo конеццикла endprocedure конецпроцедуры endfunction конецфункции";
        private const string APKeyWords4 = "do цикл then тогда";

        #endregion

        #region Editor settings
        // Editor settings
        private const int APEDITOR_UNDOCHANGE  = 10001;
        private const int APEDITOR_REDOCHANGE  = 10002;
        private const int APEDITOR_SAVECHANGE  = 10003;
        private const int APEDITOR_CUTCHANGE   = 10004;
        private const int APEDITOR_COPYCHANGE  = 10005;
        private const int APEDITOR_PASTECHANGE = 10006;
        private const int APEDITOR_TOTRUE = 21000;
        private const int APEDITOR_TOFALSE = 22000;


        // User defined
        public const int IDC_SCIEDITOR = 9001;

        public const int SCN_UPDATEUI = 2007;

        // APEditor declarations
        [DllImport("\\APEditor_dll.dll", EntryPoint = "EditorInitialize")]
        static extern long EditorInitialize(IntPtr hWnd);
        [DllImport("\\APEditor_dll.dll", EntryPoint = "EditorSend")]
        static extern int EditorSend(IntPtr Editor, int Msg, IntPtr wParam, IntPtr lParam);
        [DllImport("\\APEditor_dll.dll", EntryPoint = "EditorGetStyledText")]
        static extern unsafe int EditorGetStyledText(IntPtr Editor, int startPos, int endPos, byte* text, byte* styleInfo);
        [DllImport("\\APEditor_dll.dll", EntryPoint = "EditorGetTextRange")]
        static extern unsafe int EditorGetTextRange(IntPtr Editor, byte* text, int startPos, int endPos);
        [DllImport("\\APEditor_dll.dll", EntryPoint = "EditorIsSelCom")]
        static extern bool EditorIsSelCom(IntPtr Editor);
        [DllImport("\\APEditor_dll.dll", EntryPoint = "EditorSetFont")]
        static extern int EditorSetFont(IntPtr Editor, char[] fontName, int size, bool ital);
        [DllImport("\\APEditor_dll.dll", EntryPoint = "EditorScrollToLine")]
        static extern int EditorScrollToLine(IntPtr Editor, int line, bool isLine);
        [DllImport("\\APEditor_dll.dll", EntryPoint = "EditorSelectText")]
        static extern int EditorSelectText(IntPtr Editor, int pos1, int pos2);
        [DllImport("\\APEditor_dll.dll", EntryPoint = "EditorShiftEnter")]
        static extern void EditorShiftEnter(IntPtr hEditor);
        [DllImport("\\APEditor_dll.dll", EntryPoint = "CheckOpenBrace")]
        static extern bool CheckOpenBrace(IntPtr hwnd, long pos);
        [DllImport("\\APEditor_dll.dll", EntryPoint = "CheckBraces")]
        static extern void CheckBraces(IntPtr hwnd, long pos);

        // Error definitions
        public const int APERROR_HANDLE = 1001;
        public const int APERROR_EDITCREATE = 1002;
        public const int APERROR_OPEN = 1003;
        public const int APERROR_SAVE = 1004;
        public const int APERROR_BUFFER = 1005;
        public const int APERROR_FIND = 1006;
        public const int APERROR_WINDOWS = 1007;
        public const int APERROR_LINE = 1008;
        public const int APERROR_NOSEL = 1009;

        #endregion

        #region Scintilla messages

        private const uint SCI_CLEARCMDKEY = 2071;
        private const uint SCI_SETSCROLLWIDTH = 2274;
        private const uint SCI_SETSCROLLWIDTHTRACKING = 2516;
        private const uint SCI_TEXTWIDTH = 2276;
        private const uint SCI_TEXTHEIGHT = 2279;
        private const uint SCI_ENSUREVISIBLE = 2232;
        private const uint SCI_GETFOLDLEVEL = 2223;
        private const uint SCI_GETFOLDPARENT = 2225;
        private const uint SCI_GETFOLDEXPANDED = 2230;
        private const uint SCI_TOGGLEFOLD = 2231;
        private const uint SCI_GETLINEVISIBLE = 2228;
        private const uint SCI_LINESONSCREEN = 2370;
        private const uint SCI_GETCOLUMN = 2129;
        private const uint SCI_LINELENGTH = 2350;
        private const uint SCI_MARKERADD = 2043;
        private const uint SCI_MARKERDELETE = 2044;
        private const uint SCI_MARKERDELETEALL = 2045;
        private const uint SCI_MARKERGET = 2046;
        private const uint SCI_MARKERNEXT = 2047;
        private const uint SCI_MARKERPREVIOUS = 2048;
        private const uint SCI_GETTABWIDTH = 2121;
        private const uint SCI_SETTABWIDTH = 2036;
        private const uint SCI_GETLINEINDENTATION = 2127;
        private const uint SCI_SETLINEINDENTATION = 2126;
        private const uint SCI_GETCURRENTPOS = 2008;
        private const uint SCI_SETCURRENTPOS = 2141;
        private const uint SCI_GOTOPOS = 2025;
        private const uint SCI_WORDSTARTPOSITION = 2266;
        private const uint SCI_WORDENDPOSITION = 2267;
        private const uint SCI_POSITIONFROMLINE = 2167;
        private const uint SCI_GETLINEENDPOSITION = 2136;
        private const uint SCI_LINEFROMPOSITION = 2166;
        private const uint SCI_SCROLLCARET = 2169;
        private const uint SCI_SETSAVEPOINT = 2014;
        private const uint SCI_BEGINUNDOACTION = 2078;
        private const uint SCI_ENDUNDOACTION = 2079;
        private const uint SCI_SETTARGETSTART = 2190;
        private const uint SCI_SETTARGETEND = 2192;
        private const uint SCI_SETSEARCHFLAGS = 2198;
        private const uint SCI_SEARCHINTARGET = 2197;
        private const uint SCI_SETWORDCHARS = 2077;
        private const uint SCI_GETSTYLEAT = 2010;
        private const uint SCI_STARTSTYLING = 2032;
        private const uint SCI_SETSTYLING = 2033;
        private const uint SCI_CANPASTE = 2173;
        private const uint SCI_CLEAR = 2180;

        private const uint SCFIND_WHOLEWORD = 2;
        private const uint SCFIND_MATCHCASE = 4;

        private const int STYLE_LINENUMBER = 33;
        private const int SC_FOLDLEVELHEADERFLAG = 0x2000;

        private const int SC_MOD_INSERTTEXT = 0x1;
        private const int SC_MOD_DELETETEXT = 0x2;
        private const int SC_MULTISTEPUNDOREDO = 0x80;
        private const int SC_LASTSTEPINUNDOREDO = 0x100;
        private const int SC_MOD_BEFOREINSERT = 0x400;
        private const int SC_MOD_BEFOREDELETE = 0x800;

        private const int SCN_MODIFIED = 2008;
        private const int WM_REFLECT = 0x2000;

        private const int SCMOD_SHIFT = 1;
        private const int SCMOD_CTRL = 2;

        #endregion

        #region Events

        public event EventHandler SelectionOrTextChanged;

        protected virtual void OnSelectionOrTextChanged(EventArgs e)
        {
            // TextModified and SelectionOrTextChanged are silent while _fireEvents is false, as
            // during block indentation.
            if (SelectionOrTextChanged != null && _fireEvents)
            {
                SelectionOrTextChanged(this, e);
            }
        }

        public event EventHandler<TextModifiedEventArgs> TextModified;

        protected virtual void OnTextModified(TextModifiedEventArgs e)
        {
            if (TextModified != null && _fireEvents)
            {
                TextModified(this, e);
            }
        }

        public event EventHandler CanUndoChanged;

        protected virtual void OnCanUndoChanged(EventArgs e)
        {
            if (CanUndoChanged != null)
            {
                CanUndoChanged(this, e);
            }
        }

        public event EventHandler CanRedoChanged;

        protected virtual void OnCanRedoChanged(EventArgs e)
        {
            if (CanRedoChanged != null)
            {
                CanRedoChanged(this, e);
            }
        }

        protected void OnSelectionChanged(EventArgs e)
        {
            _identifiersHighlighter.ResetIdentifiersStyle();
            _identifiersHighlighter.Invalidate();
        }

        public static event TextChangeHandler TextChangeAfterLastCompilation;

        public delegate void TextChangeHandler(string module, bool isChange);

        private void OnTextChangeAfterLastCompilation(bool isChange)
        {
            if (TextChangeAfterLastCompilation != null && _fireEvents)
            {
                TextChangeAfterLastCompilation(this.Module, isChange);
            }
        }

        #endregion

        #region UI fields

        private bool _formAssigned;
        private bool _fireEvents = true;

        private readonly IAutoCompleteControl _intellisence = new IntellisenceWindow();
        private bool _intellisenceBlocked;
        private IEnumerable<IntellisenceItem> _currentIntellisenceItems;
        private int _intellisenceWordStart = -1;

        private readonly DictionaryToolForm m_DictionaryToolForm = new DictionaryToolForm();

        private IdentifiersHighlighter _identifiersHighlighter;

        private Dictionary<byte, StyleDescriptor> _stylesCache;

        private readonly TextAdapter _textAdapter;

        private const int IntellisenceWaitingTimeout = 250;

        #endregion

        public APEditControl()
        {
            _textAdapter = new TextAdapter(this);
            InitializeComponent();

            SetLanguage();

            // Включаем возможность подключения обработчика к событию WmNotify
            SetStyle(ControlStyles.EnableNotifyMessage, true);

            // The native editor is set up before the default key bindings are cleared and again
            // after the menu handlers are added.
            EditorInitialize(Handle);
            // Снимаем стандартные сочетания клавиш
            ClearCmdKey('\r');
            // A command key holds the key code in the low 16 bits and the modifiers shifted left
            // by 16. Ctrl+C is therefore 'C' | 2 << 16.
            ClearCmdKey('C' | (SCMOD_CTRL << 16));
            ClearCmdKey('X' | (SCMOD_CTRL << 16));
            ClearCmdKey('V' | (SCMOD_CTRL << 16));
            ClearCmdKey('Z' | (SCMOD_CTRL << 16));
            ClearCmdKey('Y' | (SCMOD_CTRL << 16));
            ClearCmdKey('U' | (SCMOD_CTRL << 16));
            ClearCmdKey('U' | ((SCMOD_CTRL | SCMOD_SHIFT) << 16));
            ClearCmdKey(9);

            GlobalCommandsBinding.Bind(GlobalCommands.CodeEditor.CollapseAllCodeBlocks, emCollapseAllCodeBlocks);
            GlobalCommandsBinding.Bind(GlobalCommands.CodeEditor.ExpandAllCodeBlocks, emExpandAllCodeBlocks);
            GlobalCommandsBinding.Bind(GlobalCommands.CodeEditor.GoToLine, emGoToLine);

            // Добавляем свои события для менюшки
            this.eMenu.Opening += new System.ComponentModel.CancelEventHandler(this.eMenu_Opening);
            this.emCopy.Click += new System.EventHandler(this.emCopy_Click);
            this.emCut.Click += new System.EventHandler(this.emCut_Click);
            this.emPaste.Click += new System.EventHandler(this.emPaste_Click);
            this.emSelAll.Click += new System.EventHandler(this.emSelAll_Click);
            this.emUndo.Click += new System.EventHandler(this.emUndo_Click);
            this.emRedo.Click += new System.EventHandler(this.emRedo_Click);
            this.emComm.Click += new System.EventHandler(this.emComm_Click);

            EditorInitialize(Handle);

            SetScrollWidthTracking(true);

            Send(SCI_SETSCROLLWIDTH, (IntPtr)1);

            m_DictionaryToolForm.Deactivate += m_DictioanryToolForm_Deactivate;
            m_DictionaryToolForm.FormClosing += m_DictioanryToolForm_FormClosing;

            m_DictionaryToolForm.KeyDown += m_DictioanryToolForm_KeyDown;

            m_DictionaryToolForm.SelectionAccepted += m_DictioanryToolForm_SelectionAccepted;

            m_DictionaryToolForm.FilterStringChanged += m_DictionaryToolForm_FilterStringChanged;

            _identifiersHighlighter = new IdentifiersHighlighter(this);

            Lexing.Lexer = LexerType.Container;

            Lexing.SetKeywords(0, APKeyWords0);
            Lexing.SetKeywords(1, APKeyWords1);
            Lexing.SetKeywords(2, APKeyWords2);
            Lexing.SetKeywords(3, APKeyWords3);
            Lexing.SetKeywords(4, APKeyWords4);

            ApplySettings();

            Margins.Margin1.IsClickable = true;
            Margins.Margin1.AutoToggleMarkerNumber = MarkBookmark;

            Margins.Margin1.IsFoldMargin = false;
            Margins.Margin1.IsMarkerMargin = true;

            SelectionInactiveBackColor = SelectionBackColor;
            SelectionInactiveForeColor = SelectionForeColor;

            TextModified += (s, e) => OnSelectionOrTextChanged(e);

            SelectionChanged += (s, e) => OnSelectionOrTextChanged(e);
            SelectionChanged += (s, e) => OnSelectionChanged(e);

            TextInserted += APEditControl_TextInserted;
            TextDeleted += APEditControl_TextDeleted;
            TextChanged += APEditControl_TextChanged;

            SelectionChanged += (s, e) => UpdateIntellisenceState(CursorPosition, false);

            Scroll += APEditControl_Scroll;

            _intellisence.Selected += Intellisence_Selected;

            LostFocus += (s, e) => _intellisence.Hide();
            Scroll += (s, e) => UpdateIntellisencePosition();
            LocationChanged += (s, e) => UpdateIntellisencePosition();
            SizeChanged += (s, e) => UpdateIntellisencePosition();

            UpdateUI += APEditControl_UpdateUI;
        }

        private void APEditControl_UpdateUI(object sender, EventArgs e)
        {
            // The parent form's move handler is added only once, on the first UI update that finds
            // a parent.
            if (!_formAssigned && MdiChildBaseParent != null)
            {
                MdiChildBaseParent.LocationChanged += (s, ea) => UpdateIntellisencePosition();
                _formAssigned = true;
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            UpdateLineNumbersMarginWidth();
        }

        private void APEditControl_Scroll(object sender, ScrollEventArgs e)
        {
            UpdateLineNumbersMarginWidth();
        }

        private void Intellisence_Selected(object sender, EventArgs e)
        {
            if (_intellisence.SelectedValue != null)
            {
                int startPosition, endPosition;
                GetWordAtPosition(CursorPosition, out startPosition, out endPosition);
                startPosition = _textAdapter.ByteToCharIndex(startPosition);
                endPosition = _textAdapter.ByteToCharIndex(endPosition);

                var val = _intellisence.SelectedValue;

                var textToInsert = val.Text;

                if (val.AssociatedElement is L9Keyword && ((L9Keyword)val.AssociatedElement).KeywordPurpose == L9Keyword.PurposeType.EndBlock)
                {
                    // An end-of-block keyword is completed with its closing semicolon.
                    textToInsert += ";";
                }

                int selectionOffset = 0;

                int lineBeforeInsertion = 0;
                int initialLineIndentation = 0;

                if (val.AssociatedElement is L9Construction && val.SelectionKey == Keys.Tab)
                {
                    lineBeforeInsertion = LineFromCharacterPosition(startPosition);
                    // The line indentation is in columns and is turned into a tab count. With
                    // indentation 8 and tab width 4, each later line of the inserted template gets
                    // 2 extra tabs.
                    initialLineIndentation = GetLineIndentation(lineBeforeInsertion) / TabWidth;
                    textToInsert = IndentText(textToInsert, initialLineIndentation);
                }

                ReplaceText(startPosition, endPosition, textToInsert);

                if (val.AssociatedElement is L9Construction && val.SelectionKey == Keys.Tab)
                {
                    int lineAfterInsertion = LineFromCharacterPosition(startPosition + val.SelectionStartPosition);

                    if (lineBeforeInsertion < lineAfterInsertion)
                    {
                        // Each template line after the first gained initialLineIndentation tabs.
                        // The selection offset inside the template is therefore moved by the lines
                        // passed times that count. For example, 2 lines down with 2 tabs moves it
                        // by 4 characters.
                        selectionOffset = (lineAfterInsertion - lineBeforeInsertion) * initialLineIndentation;
                    }
                }
                else
                {
                    // For plain items, the offsets are counted from the end of the inserted text,
                    // so the caret lands after the word.
                    selectionOffset = val.Text.Length;
                }

                SelectionStart = startPosition + val.SelectionStartPosition + selectionOffset;
                SelectionEnd = startPosition + val.SelectionEndPosition + selectionOffset;

                _intellisence.Hide();
            }
        }

        /// <summary>
        /// Formats text so its lines will have additional indentation.
        /// </summary>
        /// <param name="text">Text to be formatted.</param>
        /// <param name="indent">Additional indentation.</param>
        /// <returns>String containing indented lines.</returns>
        private string IndentText(string text, int indent)
        {
            // Lines are split on '\n' only. A '\r' stays at the end of its line, and the first
            // line is never indented.
            var lines = text.Split('\n');

            if (lines.Length == 0)
            {
                return text;
            }

            var result = lines[0];

            if (lines.Length > 1)
            {
                result += "\n";
            }

            for (int i = 1; i < lines.Length; i++)
            {
                for (int j = 0; j < indent; j++)
                {
                    result += "\t";
                }

                result += lines[i];

                if (i < lines.Length - 1)
                {
                    result += "\n";
                }
            }

            return result;
        }

        private IEnumerable<IntellisenceItem> GetIntellisenceVariants(int position)
        {
            int charPosition = _textAdapter.ByteToCharIndex(position);
            int lineNumber = this.LineFromPosition(position);

            return IntellisenceHelper.GetPossibleIntellisenceItems(this.Text, ConfigurationModule, charPosition, _textAdapter.ByteToCharIndex(this.GetLineStartPosition(lineNumber)));
        }

        private void UpdateIntellisenceState(int position, bool showWhenHidden, bool autoselectSingle = false, bool waitForTimeout = true)
        {
            if (!ContainsFocus || _intellisenceBlocked)
            {
                _intellisence.Hide();
                return;
            }

            // Ordinary caret moves only refresh a popup that is already open. Only callers passing
            // showWhenHidden can open it.
            if (!showWhenHidden && !_intellisence.IsVisible)
            {
                return;
            }

            int wordStart, wordEnd;
            var currentWord = GetWordAtPosition(position, out wordStart, out wordEnd);

            // The popup is placed again only when the word start changed or the popup was hidden.
            // Typing inside the same word just filters the list that is already shown.
            if (showWhenHidden && (wordStart != _intellisenceWordStart || !_intellisence.IsVisible))
            {
                Point point = new Point(PointXFromPosition(wordStart), PointYFromPosition(wordStart) + GetTextHeight(LineFromPosition(position)));

                // If the word's anchor point is outside the visible client area, for example when
                // scrolled away, no popup is shown.
                if (!ClientRectangle.Contains(point))
                {
                    return;
                }

                point = PointToScreen(point);
                UpdateIntellisenseList(position, waitForTimeout);

                if (_currentIntellisenceItems != null)
                {
                    _intellisence.Show(point.X, point.Y, currentWord, _currentIntellisenceItems, autoselectSingle);
                }
            }
            else if (wordStart == _intellisenceWordStart)
            {
                UpdateIntellisenseList(position, waitForTimeout);

                if (_currentIntellisenceItems != null)
                {
                    _intellisence.Update(currentWord, _currentIntellisenceItems);
                }
            }
            else
            {
                _intellisence.Hide();
            }

            _intellisenceWordStart = wordStart;
        }

        private void UpdateIntellisenseList(int position, bool waitForTimeout)
        {
            // Clearing first means a failed or late worker result is never shown in place of the
            // list for the new position.
            _currentIntellisenceItems = null;

            int charPosition = _textAdapter.ByteToCharIndex(position);
            int lineNumber = LineFromPosition(position);

            string text = Text;
            var module = ConfigurationModule;
            int linePos = _textAdapter.ByteToCharIndex(GetLineStartPosition(lineNumber));

            // The completion list is built on a worker thread from copies of the text, module and
            // positions, so the thread does not read the editor.
            var thr = new Thread(() => _currentIntellisenceItems = IntellisenceHelper.GetPossibleIntellisenceItems(text, module, charPosition, linePos));
            thr.Start();

            // A normal update waits at most 250 ms. Ctrl+Space passes false and waits until the
            // list is ready.
            if (waitForTimeout)
            {
                thr.Join(IntellisenceWaitingTimeout);
            }
            else
            {
                thr.Join();
            }

            // If the worker is still running after the wait, it is aborted and the list is left
            // null. Callers then show or update nothing.
            if (thr.IsAlive)
            {
                thr.Abort();
                _currentIntellisenceItems = null;
            }
        }

        private void UpdateIntellisencePosition()
        {
            if (_intellisence.IsVisible)
            {
                int wordStart, wordEnd;
                var currentWord = GetWordAtPosition(CursorPosition, out wordStart, out wordEnd);

                Point point = new Point(PointXFromPosition(wordStart), PointYFromPosition(wordStart) + GetTextHeight(Line));

                if (!ClientRectangle.Contains(point))
                {
                    _intellisence.Hide();
                    return;
                }

                point = PointToScreen(point);

                _intellisence.Show(point.X, point.Y, currentWord, GetIntellisenceVariants(CursorPosition), false);
            }
        }

        private void APEditControl_TextChanged(object sender, EventArgs e)
        {
            if (!(this._fireEvents))
            {
                return;
            }

            FireUndoRedo();
        }

        private void APEditControl_TextDeleted(object sender, ScintillaNet.TextModifiedEventArgs e)
        {
            if (!_fireEvents)
            {
                return;
            }

            if (e.IsUserChange)
            {
                // Deleting a letter or digit keeps an open list in step. Deleting anything else
                // closes it.
                if (e.Text.Length > 0 && Char.IsLetterOrDigit(e.Text[0]))
                {
                    UpdateIntellisenceState(e.Position, false);
                }
                else
                {
                    _intellisence.Hide();
                }
            }

            UpdateModuleMetadata(_textAdapter.ByteToCharIndex(e.Position), e.Text.Length, TextModificationType.Delete);
        }

        private void APEditControl_TextInserted(object sender, ScintillaNet.TextModifiedEventArgs e)
        {
            if (!_fireEvents)
            {
                return;
            }

            if (e.IsUserChange && e.Text.Length > 0)
            {
                char lastChar = e.Text[e.Text.Length - 1];

                if (Char.IsLetterOrDigit(lastChar) || lastChar == '_')
                {
                    // The list opens on its own only when the inserted text is the whole word at
                    // that point and begins with a letter or underscore. Typing a digit or typing
                    // in the middle of a word just updates an open list.
                    UpdateIntellisenceState(e.Position + e.Length, e.Text == GetWordFromPosition(e.Position) && (Char.IsLetter(e.Text[0]) || e.Text[0] == '_'));
                }
                else if (lastChar == '.' && e.Text.Length == 1 && e.Position > 0)
                {
                    UpdateIntellisenceState(e.Position + e.Length, true);
                }
                else
                {
                    _intellisence.Hide();
                }
            }

            // The module structure is updated only when its stored length differs from the editor
            // text. An insert the structure already knows about is not applied twice.
            if (ModuleStructure.TextLength != Text.Length)
            {
                UpdateModuleMetadata(_textAdapter.ByteToCharIndex(e.Position), e.Text.Length, TextModificationType.Insert);
            }
        }

        private void ClearCmdKey(uint key)
        {
            this.Send(SCI_CLEARCMDKEY, new IntPtr(key));
        }

        private void SetScrollWidthTracking(bool tracking)
        {
            Send(SCI_SETSCROLLWIDTHTRACKING, (IntPtr)(tracking ? 1 : 0));
        }

        #region Convenience methods

        private void UpdateLineNumbersMarginWidth()
        {
            if (!Configurator.Utils.Settings.Current.ShowLineNumbersInCodeEditor)
            {
                this.LineNumbersMarginWidth = 0;
                return;
            }

            int firstVisibleLine = ((INativeScintilla)this).GetFirstVisibleLine();
            int lineCount = LinesOnScreen;

            // лог10 от номера последней видимой строки, округленный вверх
            int numDigits = Math.Max(MinimumVisibleDigitsNumber, (int)Math.Ceiling(Math.Log10(firstVisibleLine + lineCount + 1)));

            // The sample "_9999" is measured in the line-number style, so the leading underscore
            // adds room for one more character.
            var builder = new StringBuilder("_", numDigits + 1);

            for (int i = 0; i < numDigits; i++)
            {
                builder.Append("9");
            }

            this.LineNumbersMarginWidth = this.GetTextWidth(STYLE_LINENUMBER, builder.ToString());
        }

        public void ApplySettings()
        {
            UpdateLineNumbersMarginWidth();
        }

        public int LineNumbersMarginWidth
        {
            get { return this.Margins.Margin0.Width; }
            set { this.Margins.Margin0.Width = value; }
        }

        private const int MinimumVisibleDigitsNumber = 3;

        public unsafe int GetTextWidth(int styleNumber, string text)
        {
            byte[] textBytes = Encoding.GetBytes(text);

            fixed (byte* textPointer = textBytes)
            {
                return this.Send(SCI_TEXTWIDTH, (IntPtr)styleNumber, (IntPtr)textPointer);
            }
        }

        #endregion



        #region Overrided methods

        private void SetLanguage()
        {
            emUndo.Text = Program.Language["CE_Undo"];
            emRedo.Text = Program.Language["CE_Redo"];
            emCut.Text = Program.Language["CE_Cut"];
            emCopy.Text = Program.Language["CE_Copy"];
            emPaste.Text = Program.Language["CE_Paste"];
            emComm.Text = Program.Language["CE_Comment"];

            emCodeBlocks.Text = Program.Language["CE_CodeBlocks"];
            emCollapseAllCodeBlocks.Text = Program.Language["CE_CollapseAllCodeBlocks"];
            emExpandAllCodeBlocks.Text = Program.Language["CE_ExpandAllCodeBlocks"];

            emSelAll.Text = Program.Language["CE_SelectAll"];
            emFuncList.Text = Program.Language["CE_JumpTo"];
            emGoToLine.Text = Program.Language["CE_GoToLine"];
            emGoToDefinition.Text = Program.Language["CE_GoToDefinition"];
            miBookmarks.Text = Program.Language["CE_Bookmarks"];
            emRename.Text = Program.Language["CE_Rename"];
            emFormat.Text = Program.Language["CE_Format"];
        }

        public string Module
        {
            get
            {
                var module = String.Empty;

                if (MdiChildBaseParent is GlobalModuleEditorForm)
                {
                    module = ConfigurationDocument.Current.GlobalModuleFileName;
                }
                else if (MdiChildBaseParent is DesignEditorForm)
                {
                    module = (MdiChildBaseParent as DesignEditorForm).ConfigurationForm.Module;
                }
                else if (MdiChildBaseParent is GlobalMenuEditorForm)
                {
                    module = (MdiChildBaseParent as GlobalMenuEditorForm).Module;
                }
                else if (MdiChildBaseParent is PrintFormDesignerForm)
                {
                    module = (MdiChildBaseParent as PrintFormDesignerForm).Module;
                }
                else
                {
                    // Module and ConfigurationModule throw when the control is hosted by a form
                    // other than the four editors.
                    throw new Exception("Unrecognized form containing APEditControl");
                }

                return Path.GetFileNameWithoutExtension(module);
            }
        }

        public Configurator.Configuration.ConfigurationModule ConfigurationModule
        {
            get
            {
                if (MdiChildBaseParent is GlobalModuleEditorForm)
                {
                    return (MdiChildBaseParent as GlobalModuleEditorForm).GlobalModule;
                }
                if (MdiChildBaseParent is DesignEditorForm)
                {
                    return (MdiChildBaseParent as DesignEditorForm).ConfigurationForm;
                }
                if (MdiChildBaseParent is GlobalMenuEditorForm)
                {
                    return (MdiChildBaseParent as GlobalMenuEditorForm).GlobalMenuModule;
                }
                if (MdiChildBaseParent is PrintFormDesignerForm)
                {
                    return (MdiChildBaseParent as PrintFormDesignerForm).PrintFormModule;
                }

                throw new Exception("Unrecognized form containing APEditControl");
            }
        }

        // ReSharper disable once SuspiciousTypeConversion.Global
        private MdiChildBase MdiChildBaseParent => _mdiChildBaseParent ?? (_mdiChildBaseParent = GetMdiChildBaseParent());
        private MdiChildBase _mdiChildBaseParent;

        private MdiChildBase GetMdiChildBaseParent()
        {
            Control parent = this;
            while (parent != null)
            {
                if (parent is MdiChildBase)
                {
                    break;
                }
                parent = parent.Parent;
            }
            return parent as MdiChildBase;
        }
        // ReSharper restore SuspiciousTypeConversion.Global

        private void emComm_Click(object sender, EventArgs e)
        {
            if (EditorIsSelCom(Handle))
                UncommentSelection();
            else
                CommentSelection();
        }

        private void emRedo_Click(object sender, EventArgs e)
        {
            base.Redo();
        }

        private void emUndo_Click(object sender, EventArgs e)
        {
            base.Undo();
        }

        private void emSelAll_Click(object sender, EventArgs e)
        {
            EditorSelectText(Handle, -1, -1);
        }

        private void emPaste_Click(object sender, EventArgs e)
        {
            this.Paste();
        }

        private void emCut_Click(object sender, EventArgs e)
        {
            this.Cut();
        }

        private void emCopy_Click(object sender, EventArgs e)
        {
            this.Copy();
        }

        private void eMenu_Opening(object sender, CancelEventArgs e)
        {
            //Проверяем значение canUndo и делаем соответствующий пункт меню неактивным
            emUndo.Enabled = base.CanUndo;
            //Проверяем значение canRedo и делаем соответствующий пункт меню неактивным
            emRedo.Enabled = base.CanRedo;
            //Проверяем значение каретки и делаем соответствующий пункт меню неактивным
            if (this.SelectionLength > 0)
            {
                emCopy.Enabled = true;
                emCut.Enabled = true;
            }
            else
            {
                emCopy.Enabled = false;
                emCut.Enabled = false;
            }
            //Проверяем значение буфера обмена и делаем соответствующий пункт меню неактивным
            emPaste.Enabled = ClipboardHelper.ContainsText();
            //Проверяем комментарий ли это
            if (EditorIsSelCom(Handle)) emComm.Text = Program.Language["CE_Uncomment"];
            else emComm.Text = Program.Language["CE_Comment"];

            if (GetWordAtCurrentPosition().Trim().Length > 0)
                emGoToDefinition.Enabled = true;
            else
                emGoToDefinition.Enabled = false;

            InitBookmarksMenu();
        }

        private void InitBookmarksMenu()
        {
            miBookmarks.DropDownItems.Clear();

            if (!Bookmarks.Any())
            {
                var emptyMenuItem = new ToolStripMenuItem(Program.Language["APE_EmptyMenuItem"]);
                emptyMenuItem.Enabled = false;
                miBookmarks.DropDownItems.Add(emptyMenuItem);
                return;
            }

            foreach (var b in Bookmarks)
            {
                string name;
                var functionName = GetFunction(b);

                if (String.IsNullOrEmpty(functionName))
                {
                    name = GetLine(b).TrimEnd('\n', '\r').Replace('\t', ' ');
                    // A bookmark outside any function is shown by its line text, cut to 30
                    // characters.
                    if (name.Length > 30)
                    {
                        name = name.Substring(0, 30) + " ...";
                    }
                }
                else
                {
                    name = functionName;
                }

                // Menu items store bookmarks 1-based, and bookmark_Click subtracts 1 again.
                var menuItem = new BookmarkMenuItem(name, b + 1);
                
                if (!String.IsNullOrEmpty(functionName))
                {
                    menuItem.Image = Resources.function_normal;
                }

                menuItem.Click += bookmark_Click;
                miBookmarks.DropDownItems.Add(menuItem);
            }
        }

        private string GetFunction(int lineNumber)
        {
            // The first function whose line range contains the line names the bookmark.
            var item = ModuleStructure.Functions.FirstOrDefault(f => f.RelativeLocation.FirstLine <= lineNumber && f.RelativeLocation.LastLine >= lineNumber);

            return item != null ? item.ToString() : null;
        }

        private void bookmark_Click(object sender, EventArgs e)
        {
            var bookmark = (BookmarkMenuItem)sender;
            this.ScrollToLine(bookmark.LineNumber - 1, true);
            this.Focus();
        }

        public override bool PreProcessMessage(ref Message msg)
        {
            if (msg.Msg == WM_KEYDOWN)
            {
                // An open completion list gets first chance at every key. Keys it uses go no
                // further.
                if (_intellisence.IsVisible && _intellisence.ProcessKeyboardInput(
                    (Keys)(int)msg.WParam,
                    (ModifierKeys & Keys.Control) == Keys.Control,
                    (ModifierKeys & Keys.Alt) == Keys.Alt,
                    (ModifierKeys & Keys.Shift) == Keys.Shift))
                {
                    return true;
                }
                if ((int)msg.WParam == 13)
                {
                    if (ModifierKeys == Keys.Shift)
                    {
                        EditorShiftEnter(Handle);
                        return true;
                    }
                }
                else if ((int)msg.WParam == 219 && ModifierKeys == Keys.Control)
                {
                    // Ctrl with the bracket and angle keys writes the literal character over the
                    // selection. The caret is then moved past it.
                    Selection.Range.Text = "[";
                    SelectionEnd++;
                    Selection.Start++;
                    return true;
                }
                else if ((int)msg.WParam == 221 && ModifierKeys == Keys.Control)
                {
                    Selection.Range.Text = "]";
                    SelectionEnd++;
                    Selection.Start++;
                    return true;
                }
                else if ((int)msg.WParam == 188 && ModifierKeys == Keys.Control)
                {
                    Selection.Range.Text = "<";
                    SelectionEnd++;
                    Selection.Start++;
                    return true;
                }
                else if ((int)msg.WParam == 190 && ModifierKeys == Keys.Control)
                {
                    Selection.Range.Text = ">";
                    SelectionEnd++;
                    Selection.Start++;
                    return true;
                }
                else if ((int)msg.WParam == /*VK_TAB*/9)
                {
                    if (ModifierKeys == Keys.Shift)
                    {
                        DecreaseSelectionIndent();
                        return true;
                    }

                    // A selection spanning more than one line is indented as a block. On one line,
                    // Tab replaces the selection with a tab character.
                    if (LineFromCharacterPosition(SelectionStart) - LineFromCharacterPosition(SelectionEnd) != 0)
                    {
                        IncreaseSelectionIndent();
                    }
                    else {
                        // The caret ends just past the inserted tab, counted from the earlier end
                        // of the selection.
                        int caretPosition = Math.Min(SelectionStart, SelectionEnd) + 1;
                        Selection.Range.Text = "\t";
                        SelectionStart = caretPosition;
                        SelectionEnd = caretPosition;
                    }

                    return true;
                }


                else if ((int)msg.WParam == 113 && (int)ModifierKeys == 0)
                {
                    GoToNextBookmark();
                    return true;
                }
                else if ((int)msg.WParam == 113 && ModifierKeys == Keys.Shift)
                {
                    GoToPreviousBookmark();
                    return true;
                }
                else if (ModifierKeys == (Keys.Shift | Keys.Control))
                {
                    // With a selection, Ctrl+Shift+Up and Down step through the other occurrences
                    // of the highlighted identifier.
                    if (SelectionLength > 0)
                    {
                        if ((int)msg.WParam == 38 /*VK_UP*/)
                        {
                            _identifiersHighlighter.SelectPrevIdentifier();
                        }
                        else if ((int)msg.WParam == 40 /*VK_DOWN*/)
                        {
                            _identifiersHighlighter.SelectNextIdentifier();
                        }
                    }
                    if ((int) msg.WParam == 75 /*VK_K*/) {
                        CopySelectedTextAsHtml();
                    }
                    else if ((int) msg.WParam == 57 /*VK_9*/) {
                        L9ConstructionsForm.ShowWindow();
                    }
                }
            }
            else if (msg.Msg == WM_CHAR)
            {
                // Control characters below 32 are swallowed as WM_CHAR. Enter and Tab are handled
                // by their key-down handlers instead, and are not inserted a second time.
                if ((int)msg.WParam < 32)
                {
                    return true;
                }
            }

            return base.PreProcessMessage(ref msg);
        }

        private const int WM_NOTIFY = 0x4E;
        private const int WM_NULL = 0,
          WM_KEYDOWN      = 0x100,
          WM_KEYUP        = 0x101,
          WM_CHAR         = 0x102,
          WM_SYSKEYDOWN   = 0x104,
          WM_SYSKEYUP     = 0x105,
          WM_SYSCHAR      = 0x106;


        protected override void WndProc(ref Message m)
        {
            // Scintilla notifications come back to the control as reflected WM_NOTIFY, which is
            // 0x4E with the 0x2000 reflect bit set. XOR removes that bit, so only the reflected
            // value 0x204E matches here. A plain 0x4E gives 0x204E and does not match.
            if ((m.Msg ^ WM_REFLECT) == WM_NOTIFY)
            {
                // The layout of SCNotification must match the native struct field for field.
                // Otherwise position, length and modificationType are read from the wrong offsets.
                var notification = (SCNotification)Marshal.PtrToStructure(m.LParam, typeof(SCNotification));

                if (notification.nmhdr.code == SCN_MODIFIED)
                {
                    if ((notification.modificationType & SC_MOD_INSERTTEXT) > 0 ||
                        (notification.modificationType & SC_MOD_DELETETEXT) > 0)
                    {
                        _identifiersHighlighter.Invalidate();

                        var modType = TextModificationType.Insert;

                        if ((notification.modificationType & SC_MOD_DELETETEXT) > 0)
                        {
                            modType = TextModificationType.Delete;
                        }

                        // A multi-step undo or redo sends one notification per step. TextModified
                        // and the compilation flag are raised only for a single change or for the
                        // last step of a group, so listeners see one event per undo.
                        if ((notification.modificationType & SC_MULTISTEPUNDOREDO) == 0 ||
                            (notification.modificationType & SC_LASTSTEPINUNDOREDO) > 0)
                        {
                            OnTextModified(new TextModifiedEventArgs(notification.position, notification.length, modType));
                            OnTextChangeAfterLastCompilation(true);
                        }
                    }
                    else if ((notification.modificationType & SC_MOD_BEFOREDELETE) > 0)
                    {
                        // Before text is deleted, the identifier highlight is removed and every
                        // affected line is made visible and unfolded. This keeps the change from
                        // being hidden inside a collapsed block.
                        _identifiersHighlighter.ResetIdentifiersStyle();

                        int startLine = LineFromPosition(notification.position);
                        int endLine = LineFromPosition(notification.position + notification.length);

                        for (int i = startLine; i <= endLine; i++)
                        {
                            EnsureLineVisibleAndUnfolded(i);
                        }
                    }
                    else if ((notification.modificationType & SC_MOD_BEFOREINSERT) > 0)
                    {
                        // The same happens before an insert, but only the line at the insert
                        // position is unfolded.
                        _identifiersHighlighter.ResetIdentifiersStyle();

                        var line = LineFromPosition(notification.position);
                        EnsureLineVisibleAndUnfolded(line);
                    }
                }

                else if (notification.nmhdr.code == SCN_UPDATEUI)
                {
                    CheckBraces(this.Handle, CursorPosition);
                    OnHasBookmarksChanged(EventArgs.Empty);
                }
            }
            base.WndProc(ref m);
        }

        private void EnsureLineVisibleAndUnfolded(int line)
        {
            // A hidden line is shown first. A collapsed header is then opened so that its body can
            // be seen.
            Send(SCI_ENSUREVISIBLE, new IntPtr(line));

            if (IsFoldHeaderLine(line) && !EditorGetFoldExpanded(line))
            {
                EditorToggleFold(line);
            }
        }

        private int GetFoldLevel(int line)
        {
            return Send(SCI_GETFOLDLEVEL, new IntPtr(line));
        }

        private bool IsFoldHeaderLine(int line)
        {
            return (GetFoldLevel(line) & SC_FOLDLEVELHEADERFLAG) != 0;
        }

        private int GetFoldParentLine(int line)
        {
            return Send(SCI_GETFOLDPARENT, new IntPtr(line));
        }

        private List<int> GetFoldParents(int line, bool includingThisLine)
        {
            var res = new List<int>();

            int parentLine = line;

            // The line itself counts as its own parent only when asked and only if it is a fold
            // header. Otherwise the walk starts at its fold parent and goes up until -1.
            if (!includingThisLine || !IsFoldHeaderLine(line))
            {
                parentLine = GetFoldParentLine(parentLine);
            }

            while (parentLine >= 0)
            {
                res.Add(parentLine);
                parentLine = GetFoldParentLine(parentLine);
            }

            return res;
        }

        public bool EditorGetFoldExpanded(int line)
        {
            return Send(SCI_GETFOLDEXPANDED, new IntPtr(line)) != 0;
        }

        public void EditorToggleFold(int line)
        {
            Send(SCI_TOGGLEFOLD, new IntPtr(line));
        }

        public void CollapseAllFolding()
        {
            // Colouring is forced first so that fold levels exist for every line before headers
            // are checked.
            Lexing.Colorize();

            int lineCount = LineCount;

            for (int i = 0; i < lineCount; i++)
            {
                if ((GetFoldLevel(i) & SC_FOLDLEVELHEADERFLAG) != 0 && EditorGetFoldExpanded(i))
                {
                    EditorToggleFold(i);
                }
            }
        }

        public void ExpandAllFolding()
        {
            Lexing.Colorize();

            int lineCount = LineCount;

            for (int i = 0; i < lineCount; i++)
            {
                if ((GetFoldLevel(i) & SC_FOLDLEVELHEADERFLAG) != 0 && !EditorGetFoldExpanded(i))
                {
                    EditorToggleFold(i);
                }
            }
        }

        private void UpdateModuleMetadata(int pos, int length, TextModificationType modType)
        {
            string currentText = this.Text;
            ModuleStructure.Update(currentText, pos, length, modType == TextModificationType.Delete, true);
        }

        #endregion

        #region Editor-specific methods and overrided properties

        public int Send(uint Msg, IntPtr wParam, IntPtr lParam)
        {
            return EditorSend(Handle, (int)Msg, wParam, lParam);
        }

        public int Send(uint Msg, IntPtr wParam)
        {
            return EditorSend(Handle, (int)Msg, wParam, IntPtr.Zero);
        }

        public int Send(uint Msg)
        {
            return EditorSend(Handle, (int)Msg, IntPtr.Zero, IntPtr.Zero);
        }

        public void OpenFile(string fileName)
        {
            try
            {
                string text;

                // OpenOrCreate creates an empty file when none exists, so opening a missing module
                // gives an empty editor.
                using (var fileStream = new FileStream(fileName, FileMode.OpenOrCreate))
                {
                    using (var fileReader = new StreamReader(fileStream))
                    {
                        text = fileReader.ReadToEnd();
                    }
                }
                string key = Module;
                bool isCompilation = true;
                // A module with no stored flag is treated as needing compilation.
                if (Compilation.CompilerManager.isCompilationRequire[key.ToLower()] != null)
                    isCompilation = (bool)Compilation.CompilerManager.isCompilationRequire[key.ToLower()];

                this.Text = text;
                CursorPosition = 0;
                this.SelectionStart = 0;
                this.SelectionEnd = 0;
                // The undo buffer is emptied and a save point is set after loading, so the loaded
                // text counts as unmodified.
                this.EmptyUndoBuffer();
                this.SetSavePoint();
                OnTextChangeAfterLastCompilation(isCompilation);
            }
            catch (Exception e)
            {
                MessageBox.Show(Program.Language["MsgFileOpenError"] + ": " + e.ToString(), Program.Language["CaptionError"]);
            }
        }

        public void SaveFile(string fileName)
        {
            var directory = Path.GetDirectoryName(fileName);

            // A missing target directory is created before saving.
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            using (var fileStream = new FileStream(fileName, FileMode.Create))
            {
                // Files are written as UTF-16 with a byte order mark.
                using (var fileWriter = new StreamWriter(fileStream, Encoding.Unicode))
                {
                    fileWriter.Write(this.Text);
                }
            }
        }

        public int SetDefFont(char[] fontName, int size, bool ital)
        {
            return EditorSetFont(Handle, fontName, size, ital);
        }

        public StyleDescriptor GetStyleDescription(byte styleNumber)
        {
            var font = Styles[styleNumber];

            return new StyleDescriptor(
                font.Font.Name,
                (int)font.Font.Size,
                font.Font.Bold,
                font.Font.Italic,
                font.Font.Underline,
                font.ForeColor,
                font.BackColor,
                font.Case,
                font.Visible);
        }

        public int ScrollToLine(int line, bool isLine)
        {
            return EditorScrollToLine(Handle, line, isLine);
        }

        public int LinesOnScreen => Send(SCI_LINESONSCREEN);

        public void ScroolToLineWithCompilationError(int line)
        {
            this.Focus();
            // The error line number arrives 1-based, while editor lines are 0-based.
            line--;

            int numVisibleLines = this.LinesOnScreen;

            // The error line is placed in the middle of the view. With 40 visible lines and error
            // line 100, the top line becomes 80, and it is never less than 0.
            int topVisibleLine = line - (numVisibleLines / 2);

            if (topVisibleLine < 0)
            {
                topVisibleLine = 0;
            }

            this.ScrollToLine(topVisibleLine, true);

            this.SelectionStart = _textAdapter.ByteToCharIndex(GetLineStartPosition(line));
            this.SelectionEnd = this.SelectionStart;
        }

        public int SelectText(int pos1, int pos2)
        {
            return EditorSelectText(Handle, pos1, pos2);
        }

        public string GetLine(int line)
        {
            var scintillaLine = Lines[line];
            return scintillaLine == null ? null : scintillaLine.Text;
        }

        public int ColumnFromPosition(int position)
        {
            return Send(SCI_GETCOLUMN, (IntPtr)position);
        }

        public int GetLineLength(int Line)
        {
            return Send(SCI_LINELENGTH, (IntPtr)Line);
        }

        #endregion

        #region Function navigation

        private void emFuncList_Click(object sender, EventArgs e)
        {
            StringCollection funcList = null;
            bool funcHistOpen = false;

            if (Application.OpenForms[0] is MainForm)
            {
                funcList = ((MainForm)Application.OpenForms[0]).m_FuncHistory.Count > 0 ?
                    ((MainForm)Application.OpenForms[0]).m_FuncHistory : null;

                funcHistOpen = ((MainForm)Application.OpenForms[0]).m_FuncHistOpen;
            }
            var functionNames = new string[FunctionDefinitions.Length * 2];

            for (int i = 0; i < FunctionDefinitions.Length; i++)
            {
                //типа 'f' - function, 'p' - procedure
                functionNames[i * 2] = (FunctionDefinitions[i].IsProcedure ? 'p' : 'f') + FunctionDefinitions[i].Name;
                functionNames[i * 2 + 1] = LineFromCharacterPosition(FunctionDefinitions[i].RelativeLocation.BeginPosition).ToString();
            }

            var newFuncList = new APEditFuncList(functionNames, funcList, funcHistOpen);

            newFuncList.OnListSelect += newFuncList_OnListSelect;
            newFuncList.OnHistOpen += newFuncList_OnHistOpen;
            newFuncList.Disposed += newFuncList_Disposed;
            newFuncList.Show();
        }

        private void newFuncList_Disposed(object sender, EventArgs e)
        {
            this.Focus();
        }

        private void newFuncList_OnHistOpen(object sender, EventArgs e)
        {
            if (Application.OpenForms[0] is MainForm)
            {
                ((MainForm)Application.OpenForms[0]).m_FuncHistOpen = e != null ? true : false;
            }
        }

        public void GoToFunction(string functionName, int line)
        {
            ScrollToLine(line, true);

            if (Application.OpenForms[0] is MainForm)
            {
                var funcList = ((MainForm)Application.OpenForms[0]).m_FuncHistory;

                if (funcList.Contains(functionName))
                {
                    funcList.Remove(functionName);
                }

                funcList.Add(functionName);

                // The function history keeps the 10 newest names.
                while (funcList.Count > 10)
                {
                    funcList.RemoveAt(0);
                }

                ((MainForm)Application.OpenForms[0]).m_FuncHistory = funcList;
            }

            this.Focus();
        }

        private void newFuncList_OnListSelect(object sender, EventArgs e)
        {
            APEditFuncList.SelEventArgs v = (APEditFuncList.SelEventArgs)e;
            GoToFunction(v.name, v.line);
        }

        #endregion

        #region Bookmarks methods

        public int[] Bookmarks
        {
            get
            {
                var res = new List<int>();
                int pos = -1;

                while (true)
                {
                    // SCI_MARKERNEXT takes a bit mask, not a marker number, so the bookmark marker
                    // 2 becomes mask 4. It returns -1 when no later line has the marker. Searching
                    // from pos + 1 keeps the loop from finding the same line again.
                    pos = Send(SCI_MARKERNEXT, (IntPtr)(pos + 1), (IntPtr)(1 << MarkBookmark));

                    if (pos < 0)
                    {
                        break;
                    }
                    res.Add(pos);
                }

                return res.ToArray();
            }
        }

        public bool HasBookmarks
        {
            // This is true when any line from 0 onward carries the bookmark marker.
            get { return Send(SCI_MARKERNEXT, (IntPtr)0, (IntPtr)(1 << MarkBookmark)) >= 0; }
        }

        public bool HasBookmark(int lineNumber)
        {
            return ((Send(SCI_MARKERGET, (IntPtr)lineNumber) >> 1) & 2) > 0;
        }

        public void SetBookmark(int lineNumber)
        {
            Send(SCI_MARKERADD, (IntPtr)lineNumber, (IntPtr)MarkBookmark);

            // HasBookmarksChanged is raised only when the state changes between none and some, not
            // on every add.
            if (m_HasBookmarksLast != true)
            {
                m_HasBookmarksLast = HasBookmarks;
                OnHasBookmarksChanged(EventArgs.Empty);
            }
        }

        public void RemoveBookmark(int lineNumber)
        {
            Send(SCI_MARKERDELETE, (IntPtr)lineNumber, (IntPtr)MarkBookmark);

            var hasBookmarks = HasBookmarks;

            // Removing a bookmark raises the event only when the last one is gone.
            if (m_HasBookmarksLast == true && hasBookmarks == false)
            {
                m_HasBookmarksLast = hasBookmarks;
                OnHasBookmarksChanged(EventArgs.Empty);
            }
        }

        public void ToggleBookmark(int lineNumber)
        {
            if (HasBookmark(lineNumber))
            {
                RemoveBookmark(lineNumber);
            }
            else
            {
                SetBookmark(lineNumber);
            }

            ConfigurationDocument.Current.NotifyBookmarksChanged();
        }

        public void ToggleBookmark()
        {
            ToggleBookmark(Line);
        }

        public bool GoToNextBookmark()
        {
            // The search starts at the line after the caret, so a bookmark on the current line is
            // skipped and repeated F2 presses walk forward.
            var nextLine = Send(SCI_MARKERNEXT, (IntPtr)(Line + 1), (IntPtr)(1 << MarkBookmark));

            if (nextLine >= 0)
            {
                if (!IsLineVisible(nextLine))
                {
                    EnsureVisible(nextLine);
                }
                ScrollToLine(nextLine, true);
                this.Focus();
                return true;
            }

            return false;
        }

        public bool GoToPreviousBookmark()
        {
            // The backward search starts at the line above the caret for the same reason. It
            // returns -1 at the top, and then nothing moves.
            var prevLine = Send(SCI_MARKERPREVIOUS, (IntPtr)(Line - 1), (IntPtr)(1 << MarkBookmark));

            if (prevLine >= 0)
            {
                if (!IsLineVisible(prevLine))
                {
                    EnsureVisible(prevLine);
                }

                ScrollToLine(prevLine, true);
                this.Focus();
                return true;
            }

            return false;
        }

        public void ClearAllBookmarks()
        {
            Send(SCI_MARKERDELETEALL, (IntPtr)MarkBookmark);

            if (m_HasBookmarksLast != false)
            {
                m_HasBookmarksLast = false;
                OnHasBookmarksChanged(EventArgs.Empty);
            }
        }

        public bool IsLineVisible(int line)
        {
            return Send(SCI_GETLINEVISIBLE, (IntPtr)line) > 0;
        }

        public void EnsureVisible(int line)
        {
            Send(SCI_ENSUREVISIBLE, (IntPtr)line);
        }
        #endregion

        #region Register upper/lower case and comment/uncomment functions

        public void ToUpperCase()
        {
            var selectionStart = this.SelectionStart;
            var selectionEnd = this.SelectionEnd;

            var textToUpper = this.Selection.Range.Text.ToUpper();
            this.Selection.Range.Text = textToUpper;

            this.SelectionStart = selectionStart;
            this.SelectionEnd = selectionEnd;

            this.OnSelectionChanged(EventArgs.Empty);
        }

        public void ToLowerCase()
        {
            var startPos = this.SelectionStart;
            var selEnd = this.SelectionEnd;

            var lower = this.Selection.Range.Text.ToLower();
            this.Selection.Range.Text = lower;

            this.SelectionStart = startPos;
            this.SelectionEnd = selEnd;

            this.OnSelectionChanged(EventArgs.Empty);
        }

        public void Comment(bool comment = true)
        {
            int selectionStart = Math.Min(this.SelectionStart, this.SelectionEnd);
            int selectionEnd = Math.Max(this.SelectionStart, this.SelectionEnd);

            int startLine = this.LineFromCharacterPosition(selectionStart);
            int endLine = this.LineFromCharacterPosition(selectionEnd);

            // The selection is widened to whole lines before comment markers are added or removed.
            this.SelectionStart = selectionStart = _textAdapter.ByteToCharIndex(GetLineStartPosition(startLine));
            this.SelectionEnd = selectionEnd = _textAdapter.ByteToCharIndex(GetLineEndPosition(endLine));

            string[] substrings = this.Selection.Range.Text.Split('\n');

            StringBuilder stringBuilder = new StringBuilder();

            foreach (string str in substrings)
            {
                if (comment)
                {
                    // Every line gets "//" at column 0, including an empty last line when the
                    // range ends at a line break.
                    stringBuilder.Append("//" + str + "\n");
                    continue;
                }


                // Так быстрее, чем .TrimmedStart + StringComparer  
                // Считаем пробелы и табы
                int flag = str.Length - str.TrimStart(' ', '\t').Length;

                // Comment детектед
                if (str.TrimStart().StartsWith("//"))
                {
                    stringBuilder.Append(str.Remove(flag, 2) + "\n");
                    continue;
                }
                stringBuilder.Append(str + "\n");


            }

            // Убираем последний перевод строки
            stringBuilder.Remove(stringBuilder.Length - 1, 1);

            this.Selection.Range.Text = stringBuilder.ToString();
            this.SelectionStart = selectionStart;
            // The new selection covers the rewritten text, measured in characters.
            this.SelectionEnd = selectionStart + stringBuilder.Length;
        }

        public void CommentSelection()
        {
            BeginUndoAction();
            this.Comment();
            EndUndoAction();
        }

        public void UncommentSelection()
        {
            BeginUndoAction();
            this.Comment(false);
            EndUndoAction();
        }

        public bool IsSelectionComment => EditorIsSelCom(Handle);

        private int GetTabWidth()
        {
            return this.Send(SCI_GETTABWIDTH);
        }

        private int GetLineIndentation(int line)
        {
            return Send(SCI_GETLINEINDENTATION, (IntPtr)line);
        }

        private int SetLineIndentation(int line, int indentation)
        {
            return Send(SCI_SETLINEINDENTATION, (IntPtr)line, (IntPtr)indentation);
        }

        private static void ExchangeInts(ref int first, ref int second)
        {
            var tempVal = first;
            first = second;
            second = tempVal;
        }

        private void ChangeSelectionIndent(bool increase)
        {
            BeginUndoAction();
            int selectionStart;
            int selectionEnd;
            int selectionStartLine = -1;
            int selectionEndLine = -1;
            int addToBeginning = 0;
            int addToEnd = 0;

            if (Selection.Length > 0)
            {
                int selectionBeginning = this.SelectionStart;
                int selectionEnding = this.SelectionEnd;

                if (selectionBeginning > selectionEnding)
                {
                    ExchangeInts(ref selectionBeginning, ref selectionEnding);
                }

                selectionStartLine = this.LineFromCharacterPosition(selectionBeginning);
                selectionEndLine = this.LineFromCharacterPosition(selectionEnding);

                selectionStart = _textAdapter.ByteToCharIndex(Math.Min(GetLineStartPosition(selectionStartLine), GetLineEndPosition(selectionStartLine)));
                selectionEnd = _textAdapter.ByteToCharIndex(Math.Max(GetLineEndPosition(selectionEndLine), GetLineStartPosition(selectionEndLine)));

                // These record how far the original selection began after its first line's start
                // and ended before its last line's end. Once the tabs are changed, the selection
                // is put back at the same spots.
                addToBeginning = selectionBeginning - selectionStart;
                addToEnd = selectionEnd - selectionEnding;
            }
            else
            {
                var caretLine = this.LineFromCharacterPosition(_textAdapter.ByteToCharIndex(Caret.Position));

                int newIndentation;

                if (increase)
                {
                    newIndentation = GetLineIndentation(caretLine) + GetTabWidth();
                }
                else
                {
                    newIndentation = GetLineIndentation(caretLine) - GetTabWidth();
                }

                // Removing indentation from a line with less than one tab width would go negative,
                // so the line is left as it is.
                if (newIndentation >= 0)
                {
                    SetLineIndentation(caretLine, newIndentation);
                }

                EndUndoAction();
                return;
            }

            var selectionText = base.GetText(selectionStart, selectionEnd);
            var selectionLines = selectionText.Split('\n');

            if (increase)
            {
                // When indenting, a selection that began inside the text, and not in leading
                // whitespace, moves right with the added tab.
                if (addToBeginning != 0 && selectionLines.Count() > 0 &&
                    selectionLines[0].Length > addToBeginning && !IsFirstTab(selectionLines[0], addToBeginning))
                {
                    addToBeginning++;
                }

                // The same adjustment is made for the end of a selection whose end lies in the
                // last line's leading whitespace.
                if (selectionLines.Count() > 0 &&
                    selectionLines[selectionLines.Count() - 1].Length > addToEnd &&
                    IsFirstTab(selectionLines[selectionLines.Count() - 1], selectionLines[selectionLines.Count() - 1].Length - addToEnd - 1))
                {
                    addToEnd++;
                }
            }
            else
            {
                if (addToBeginning != 0 && selectionLines.Count() > 0 &&
                    selectionLines[0].Length > addToBeginning && !IsFirstTab(selectionLines[0], addToBeginning) && selectionLines[0][0] == '\t')
                {
                    addToBeginning--;
                }

                if (addToEnd != 0 && selectionLines.Count() > 0 &&
                    selectionLines[selectionLines.Count() - 1].Length > addToEnd &&
                    IsFirstTab(selectionLines[selectionLines.Count() - 1], selectionLines[selectionLines.Count() - 1].Length - addToEnd - 1) &&
                    selectionLines[selectionLines.Count() - 1][0] == '\t')
                {
                    addToEnd--;
                }
            }

            selectionText = AddToLineBeginning('\t', increase, selectionLines);
            
            // Events are switched off so that replacing the block does not trigger intellisense,
            // metadata or change events for each line. The undo action around it keeps the change
            // as one undo step.
            _fireEvents = false;
            ReplaceText(selectionStart, selectionEnd, selectionText);
            _fireEvents = true;

            SelectionStart = _textAdapter.ByteToCharIndex(Math.Min(GetLineStartPosition(selectionStartLine), GetLineEndPosition(selectionStartLine))) + addToBeginning;
            SelectionEnd = _textAdapter.ByteToCharIndex(Math.Max(GetLineEndPosition(selectionEndLine), GetLineStartPosition(selectionEndLine))) - addToEnd;

            EndUndoAction();
        }

        static bool IsFirstTab(string str, int pos)
        {
            // The check covers positions 0 through pos inclusive, so pos must be less than the
            // string length. Callers make sure of this with their length checks.
            for (int i = 0; i <= pos; ++i)
            {
                if (str[i] != '\t' && str[i] != ' ')
                {
                    return false;
                }
            }
            return (true);
        }
        static private string AddToLineBeginning(char c, bool add, string[] lines)
        {
            string res = "";

            for (int i = 0; i < lines.Count(); i++)
            {
                if (add)
                {
                    res += c.ToString() + lines[i];
                }
                else
                {
                    // When unindenting, only a leading tab is removed. Lines that start with
                    // spaces are left unchanged.
                    if (lines[i].Length > 0 && lines[i][0] == c)
                    {
                        res += lines[i].Substring(1, lines[i].Length - 1);
                    }
                    else
                    {
                        res += lines[i];
                    }
                }

                if (i != lines.Count() - 1)
                {
                    res += "\n";
                }
            }

            return res;
        }

        public void DecreaseSelectionIndent()
        {
            ChangeSelectionIndent(false);
        }

        public void IncreaseSelectionIndent()
        {
            ChangeSelectionIndent(true);
        }
        #endregion

        #region Public properties

        public L9MethodDefinition[] FunctionDefinitions => ModuleStructure.Functions.ToArray();

        public L9Module ModuleStructure => ModulesManager.GetModule(ConfigurationModule);

        public int CursorPosition
        {
            get
            {
                return Send(SCI_GETCURRENTPOS);
            }
            set
            {
                Send(SCI_SETCURRENTPOS, (IntPtr)value);
            }
        }
        public int TabWidth
        {
            get
            {
                return Send(SCI_GETTABWIDTH);
            }
            set
            {
                Send(SCI_SETTABWIDTH, (IntPtr)value);
            }
        }
        #endregion
        #region Misc
        public unsafe string GetWordAtPosition(int position, out int start, out int end)
        {
            start = Send(SCI_WORDSTARTPOSITION, new IntPtr(position), new IntPtr(1));
            end = Send(SCI_WORDENDPOSITION, new IntPtr(position), new IntPtr(1));

            if (end > start)
            {
                var buffer = new byte[end - start];

                fixed (byte* textPointer = buffer)
                {
                    EditorGetTextRange(Handle, textPointer, start, end);
                }
                return Encoding.GetString(buffer);
            }

            return string.Empty;
        }

        public string GetWordAtPosition(int position)
        {
            int unused1, unused2;
            return GetWordAtPosition(_textAdapter.CharToByteIndex(position), out unused1, out unused2);
        }

        public string GetWordAtCurrentPosition()
        {
            int unused1, unused2;
            return GetWordAtPosition(CursorPosition, out unused1, out unused2);
        }

        public int SelectionLength => Math.Abs(SelectionEnd - SelectionStart);

        public int Line => Caret.LineNumber;

        public int Column => this.ColumnFromPosition(Caret.Position);

        public int GetLineStartPosition(int line)
        {
            return Send(SCI_POSITIONFROMLINE, (IntPtr)line);
        }

        public int GetLineEndPosition(int line)
        {
            return Send(SCI_GETLINEENDPOSITION, (IntPtr)line);
        }

        public int GetTextHeight(int line)
        {
            return this.Send(SCI_TEXTHEIGHT, (IntPtr)line);
        }

        public int LineFromPosition(int pos)
        {
            return Send(SCI_LINEFROMPOSITION, (IntPtr)pos);
        }

        public int LineFromCharacterPosition(int position)
        {
            return LineFromPosition(_textAdapter.CharToByteIndex(position));
        }

        public void AddText(string text, bool scrollIntoView = true, bool unfold = true)
        {
            List<int> parentLines = null;

            if (!unfold)
            {
                // Folds around the caret that are collapsed now are remembered. The insert unfolds
                // them through the before-insert notification, and they are collapsed again
                // afterwards.
                parentLines = GetFoldParents(Line, true).Where(line => !EditorGetFoldExpanded(line)).ToList();
            }

            InsertText(_textAdapter.ByteToCharIndex(CursorPosition), text);

            if (!unfold)
            {
                foreach (var line in parentLines)
                {
                    if (EditorGetFoldExpanded(line))
                    {
                        EditorToggleFold(line);
                    }
                }
            }

            if (scrollIntoView)
            {
                this.Send(SCI_SCROLLCARET);
            }
        }

        public int SetSavePoint()
        {
            return Send(SCI_SETSAVEPOINT, (IntPtr)0, (IntPtr)0);
        }

        public int EmptyUndoBuffer()
        {
            return Send(205);
        }
        public bool CheckOpenBrace(long pos)
        {
            return CheckOpenBrace(Handle, pos);
        }

        public void BeginUndoAction()
        {
            Send(SCI_BEGINUNDOACTION);
        }

        public void EndUndoAction()
        {
            Send(SCI_ENDUNDOACTION);
        }

        public void GotoPosition(int position)
        {
            Send(SCI_GOTOPOS, (IntPtr)position);
        }

        public unsafe int FindInRange(string findString, int startPosition, int endPosition, bool matchCase, bool wholeWords)
        {
            var flags = 0U;

            if (matchCase)
            {
                flags |= SCFIND_MATCHCASE;
            }

            if (wholeWords)
            {
                flags |= SCFIND_WHOLEWORD;
            }

            Send(SCI_SETTARGETSTART, (IntPtr)startPosition);
            Send(SCI_SETTARGETEND, (IntPtr)endPosition);
            Send(SCI_SETSEARCHFLAGS, (IntPtr)(long)flags);

            var strBytes = Encoding.GetBytes(findString);

            fixed (byte* strPointer = strBytes)
            {
                return Send(SCI_SEARCHINTARGET, (IntPtr)strBytes.Length, (IntPtr)strPointer);
            }
        }

        private void FireUndoRedo()
        {
            if (CanUndo != m_CanUndo)
            {
                m_CanUndo = CanUndo;
                OnCanUndoChanged(EventArgs.Empty);
            }

            if (CanRedo != m_CanRedo)
            {
                m_CanRedo = CanRedo;
                OnCanRedoChanged(EventArgs.Empty);
            }
        }

        private static string ZeroTerminated(string param)
        {
            if (string.IsNullOrEmpty(param))
            {
                return "\0";
            }

            if (!param.EndsWith("\0"))
            {
                return param + "\0";
            }

            return param;
        }
        #endregion
        public event EventHandler HasBookmarksChanged;
        protected virtual void OnHasBookmarksChanged(EventArgs e)
        {
            if (HasBookmarksChanged != null)
            {
                HasBookmarksChanged(this, e);
            }
        }
        #region Event handlers

        private bool m_HasBookmarksLast;
        private bool m_CanUndo;
        private bool m_CanRedo;

        #endregion

        #region Tooltips for the dictionaries

        private static readonly Regex m_DictionaryRegex = new Regex(@"(?<=^|\W)(?<keyword>dict|слов)(?:\s+(?<argument>\w+))?", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly string _objectToReplace = string.Format("^(^//)*[^A-zА-я0-9_][A-zА-я_][A-zА-я0-9_]*[^(]");

        private Point m_DictionaryTipPoint;
        private bool m_bDictionaryTipShown;

        protected override void OnMouseEnter(EventArgs e)
        {
            timer.Enabled = true;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            timer.Enabled = false;
            base.OnMouseLeave(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Each mouse move restarts the 600 ms hover timer. The tooltip appears only after the
            // pointer stays still.
            timer.Stop();
            timer.Start();

            if (m_bDictionaryTipShown && e.Location != m_DictionaryTipPoint)
            {
                dictionaryTip.Hide(this);
                m_bDictionaryTipShown = false;
            }

            base.OnMouseMove(e);
        }

        void m_DictionaryToolForm_FilterStringChanged(object sender, EventArgs e)
        {
            Selection.Range.Text = ((DictionaryToolForm)sender).FilterString;
            SelectionEnd = SelectionStart + ((DictionaryToolForm)sender).FilterString.Length;
        }

        void m_DictioanryToolForm_SelectionAccepted(object sender, EventArgs e)
        {
            ((DictionaryToolForm)sender).Hide();
            Selection.Range.Text = ((DictionaryToolForm)sender).SelectedKey;
            this.Focus();
        }

        void m_DictioanryToolForm_KeyDown(object sender, KeyEventArgs e)
        {
            // Backspace on an empty filter closes the form like Escape does.
            if (e.KeyCode == Keys.Escape || (e.KeyCode == Keys.Back && ((DictionaryToolForm)sender).FilterString.Length == 0))
            {
                ((DictionaryToolForm)sender).Hide();
                this.Focus();
            }
        }

        void m_DictioanryToolForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is cancelled, so the single dictionary form is only hidden and can be used
            // again.
            e.Cancel = true;
        }

        void m_DictioanryToolForm_Deactivate(object sender, EventArgs e)
        {
            // While the form is being edited, losing focus does not hide it.
            if (((DictionaryToolForm)sender).IsInEditMode) return;
            ((Form)sender).Hide();
            this.Focus();
        }

        private bool ShowDictionaryToolFormIfRequired()
        {
            var lineStartPosition = _textAdapter.ByteToCharIndex(GetLineStartPosition(Line));
            var cursorPosition = _textAdapter.ByteToCharIndex(CursorPosition);

            var currentStyle = GetStyleAt(CursorPosition);

            if (currentStyle == 6 || currentStyle == 12)
            {
                return false;
            }

            var matches = MatchDictionaryRegex(CursorPosition);

            if (matches != null)
            {
                var keywordMatch = matches.Groups["keyword"];

                // With the caret still before the end of the keyword, the form does not open.
                if (cursorPosition - lineStartPosition < (keywordMatch.Index + keywordMatch.Length))
                {
                    return false;
                }

                var argumentMatch = matches.Groups["argument"];

                if (argumentMatch != null && argumentMatch.Success)
                {
                    // With the caret past the start of an existing argument, the form does not
                    // open.
                    if (cursorPosition - lineStartPosition > argumentMatch.Index)
                    {
                        return false;
                    }
                    else
                    {
                        // The existing argument is selected, so the chosen key replaces it. It is
                        // also used as the starting filter.
                        SelectionStart = argumentMatch.Index + lineStartPosition;
                        SelectionEnd = argumentMatch.Index + argumentMatch.Length + lineStartPosition;
                        
                        m_DictionaryToolForm.FilterString = argumentMatch.Value;
                    }
                }
                else
                {
                    // With the caret right after a keyword that has no argument, a space is added
                    // first to separate the key that will be inserted.
                    if (cursorPosition == keywordMatch.Index + keywordMatch.Length + lineStartPosition)
                    {
                        AddText(" ");
                        ++SelectionStart;
                        ++SelectionEnd;
                    }

                    m_DictionaryToolForm.FilterString = string.Empty;
                }

                m_DictionaryToolForm.DictionaryRU = ConfigurationDocument.Current.MainDictionaryRU;
                m_DictionaryToolForm.DictionaryENG = ConfigurationDocument.Current.MainDictionaryENG;
                m_DictionaryToolForm.SelectedKey = argumentMatch.Value;

                var caretLocation = new Point(PointXFromPosition(CursorPosition), PointYFromPosition(CursorPosition));
                caretLocation.Y += GetTextHeight(Line);

                var availableWidth = SystemInformation.VirtualScreen.Width;
                var availableHeight = SystemInformation.VirtualScreen.Height;

                var bottomRight = PointToScreen(new Point(caretLocation.X + m_DictionaryToolForm.Width, caretLocation.Y + m_DictionaryToolForm.Height));

                // If the form would go past the right or bottom edge of the virtual screen, it is
                // moved left by its width or placed above the line.
                if (bottomRight.X > availableWidth)
                {
                    caretLocation.X -= m_DictionaryToolForm.Width;
                }

                if (bottomRight.Y > availableHeight)
                {
                    caretLocation.Y -= m_DictionaryToolForm.Height + GetTextHeight(Line);
                }

                m_DictionaryToolForm.Location = PointToScreen(caretLocation);
                m_DictionaryToolForm.Show();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Finds regex which contains keyword or argument located in specified position.
        /// </summary>
        /// <param name="position">Position to search regex at.</param>
        /// <returns>Match object if such regex exist or null if not.</returns>
        private Match MatchDictionaryRegex(int position)
        {
            var line = LineFromPosition(position);
            // Match indices are relative to the line and in characters, so the position is turned
            // into a character offset from the line start.
            var positionInLine = _textAdapter.ByteToCharIndex(position) - _textAdapter.ByteToCharIndex(GetLineStartPosition(line));
            var lineText = GetLine(line);

            // A match counts when the position lies anywhere from its first character to just past
            // its last, both ends included.
            return m_DictionaryRegex.Matches(lineText).Cast<Match>().FirstOrDefault(m => m.Success && m.Index <= positionInLine && m.Index + m.Length >= positionInLine);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // An open completion list takes keys before the dictionary and Enter handling below.
            if (_intellisence.IsVisible && _intellisence.ProcessKeyboardInput(e.KeyCode, e.Control, e.Alt, e.Shift))
            {
                return;
            }

            if (e.KeyCode == Keys.Space && ShowDictionaryToolFormIfRequired())
            {
                // When the dictionary form opens, the space is not typed.
                e.SuppressKeyPress = true;
                base.OnKeyDown(e);
                return;
            }
            else if (e.KeyCode == Keys.Space && e.Control)
            {
                // Ctrl+Space forces the list open, waits without a time limit, and auto-selects an
                // item when only one is left.
                UpdateIntellisenceState(CursorPosition, true, true, false);
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.Return)
            {
                var position = GetLineStartPosition(Line);
                var cursorPosition = CursorPosition;
                var num = "";

                var currentChar = CharAtPosition(position);

                // Enter copies the spaces and tabs that start the current line, up to the caret,
                // so the new line keeps the same indentation. The positions here are byte
                // positions.
                while ((currentChar == ' ' || currentChar == '\t') && position < cursorPosition)
                {
                    num += currentChar;
                    currentChar = CharAtPosition(++position);
                }

                num = "\r\n" + num;

                this.InsertText(_textAdapter.ByteToCharIndex(Caret.Position), num);

                // The caret is moved by the encoded byte count of the inserted break and indent,
                // because Selection.Start is in bytes.
                var byteCount = Encoding.GetByteCount(num);

                Selection.Start += byteCount;
                Selection.Length = 0;
                return;
            }

            base.OnKeyDown(e);
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            timer.Stop();

            var mousePosition = this.PointToClient(MousePosition);
            var position = this.PositionFromPoint(mousePosition.X, mousePosition.Y);
            var matches = MatchDictionaryRegex(position);

            if (matches != null)
            {
                var argumentMatch = matches.Groups["argument"];

                if (argumentMatch != null)
                {
                    m_DictionaryTipPoint = this.PointToClient(MousePosition);

                    // The tooltip shows the RU dictionary entry for the argument under the
                    // pointer, offset slightly from the cursor.
                    dictionaryTip.Show(ConfigurationDocument.Current.MainDictionaryRU[argumentMatch.Value], this, m_DictionaryTipPoint.X + 5, m_DictionaryTipPoint.Y + 10);
                    m_bDictionaryTipShown = true;
                }
            }
        }
        #endregion

        public string GetText(int startIndex, int endIndex)
        {
            int bIdx = Math.Min(startIndex, endIndex);
            int eIdx = Math.Max(startIndex, endIndex);
            return this.Text.Substring(bIdx, eIdx - bIdx);
        }
        public string[] GetKeywords(byte listNumber)
        {
            switch (listNumber)
            {
                case 0:
                    return APKeyWords0.Split(' ');

                case 1:
                    return APKeyWords1.Split(' ');

                case 2:
                    return APKeyWords2.Split(' ');

                case 3:
                    return APKeyWords3.Split(' ');

                case 4:
                    return APKeyWords4.Split(' ');
                default:
                    return new string[0];
            }
        }

        #region IHelpable Members
        public HelpCommand GetCommand()
        {
            var keywords = new List<string>();

            for (byte i = 0; i < 5; i++)
            {
                keywords.AddRange(GetKeywords(i));
            }

            HelpCommand resCommand = null;
            var textLength = this.TextLength;

            string currentWord = "";
            int start;
            int end;

            // The loop visits every word the selection touches and stops at the first language
            // keyword. The index always moves forward at least one place.
            for (int wordsStart = this.SelectionStart; wordsStart < textLength && wordsStart <= this.SelectionEnd && resCommand == null; wordsStart = Math.Max(end + 1, wordsStart + 1))
            {
                currentWord = GetWordAtPosition(_textAdapter.CharToByteIndex(wordsStart), out start, out end);

                if (!String.IsNullOrEmpty(currentWord))
                {
                    if (keywords.Any(keyword => String.Compare(keyword, currentWord, true) == 0))
                    {
                        resCommand = new HelpCommand(HelpNavigator.KeywordIndex, currentWord);
                    }
                }
            }

            if (resCommand == null)
            {
                // Without a keyword, help opens the language's general topic.
                resCommand = HelpCommand.CreateTopicCommand("ProgrammingLanguageL9");
            }

            return resCommand;
        }
        #endregion

        #region Styles

        private int GetStyleAt(int position)
        {
            return Send(SCI_GETSTYLEAT, new IntPtr(position));
        }

        /// <summary>
        /// True only when every byte in the range has the given style and the bytes just before and
        /// after do not. This means the range is a whole token of that style, not part of a longer
        /// one.
        /// </summary>
        private bool IsWordOfStyle(int position, int length, uint style)
        {
            if (GetStyleAt(position - 1) == style || GetStyleAt(position + length) == style)
            {
                return false;
            }

            for (int i = position; i < position + length; i++)
            {
                if (GetStyleAt(i) != style)
                {
                    return false;
                }
            }

            return true;
        }

        private void ApplyStyle(int position, int length, uint style)
        {
            // A mask of 31 lets the styling call change only the low five style bits of each byte.
            Send(SCI_STARTSTYLING, (IntPtr)position, (IntPtr)31);
            Send(SCI_SETSTYLING, (IntPtr)length, (IntPtr)(long)style);
        }

        #endregion

        #region Identifiers Highlight
        private class IdentifiersHighlighter
        {
            public IdentifiersHighlighter(APEditControl owner)
            {
                _owner = owner;
            }

            public int? CurrentIdentifier
            {
                get
                {
                    // With no selected occurrence, or an index outside the list, there is no
                    // current identifier.
                    if (_selectedIdentifier < 0 || _selectedIdentifier >= _identifierPositions.Count)
                    {
                        return null;
                    }
                    else
                    {
                        return _identifierPositions[_selectedIdentifier];
                    }
                }
            }

            public void SelectNextIdentifier()
            {
                // Stepping stops at the last occurrence and does not wrap. SelectPrevIdentifier
                // stops at the first.
                if (_selectedIdentifier < _identifierPositions.Count - 1)
                {
                    ++_selectedIdentifier;
                    SelectCurrentIdentifier();
                }
            }

            public void SelectPrevIdentifier()
            {
                if (_selectedIdentifier > 0)
                {
                    --_selectedIdentifier;
                    SelectCurrentIdentifier();
                }
            }

            public void Invalidate()
            {
                // While suspended, for example during SelectCurrentIdentifier, selection changes
                // do not rebuild the list. Otherwise selecting an occurrence would reset the
                // current index.
                if (_suspendInvalidateMutex > 0)
                {
                    return;
                }

                // The occurrence list is rebuilt only when the selection no longer starts on the
                // current occurrence or its length changed. Stepping between occurrences therefore
                // keeps the list.
                if (CurrentIdentifier != _owner.SelectionStart ||
                    _selectionLength != _owner.SelectionLength)
                {
                    RefreshIdentifiers();
                }

                // A single occurrence is not highlighted, since there is nothing else to point to.
                if (_identifierPositions.Count > 1)
                {
                    // Выделяем найденные
                    foreach (var highlightedPosition in _identifierPositions)
                    {
                        // Style 14 marks matched identifiers. ResetIdentifiersStyle restores them
                        // to style 11, the style this class treats as an identifier. The byte
                        // length of the selection is used because positions are stored in
                        // characters.
                        _owner.ApplyStyle(_owner._textAdapter.CharToByteIndex(highlightedPosition), _selectionLengthInBytes, 14);
                    }

                    // Сбрасываем на 0 стиль первого выделенного идентификатора в последующей строке
                    // (если длина идентификатора не нулевая, то этого не происходит со следующей строкой, 
                    // так как она началась с специального стиля)
                    int nextLine = _owner.LineFromPosition(_owner._textAdapter.CharToByteIndex(_identifierPositions.Last() + _selectionLength));
                    int nextLinePos = _owner.GetLineStartPosition(nextLine + 1);
                    _owner.ApplyStyle(nextLinePos, 0, 0);
                }
            }

            public void Clear()
            {
                _identifierPositions.Clear();
                _selectedIdentifier = -1;
            }

            public void ResetIdentifiersStyle()
            {
                foreach (var highlightedPosition in _identifierPositions)
                {
                    _owner.ApplyStyle(_owner._textAdapter.CharToByteIndex(highlightedPosition), _selectionLengthInBytes, 11);
                }
            }
            public void SuspendInvalidate()
            {
                ++_suspendInvalidateMutex;
            }

            public void ResumeInvalidate()
            {
                // The counter never goes below zero, even if Resume is called more often than
                // Suspend.
                if (_suspendInvalidateMutex > 0)
                {
                    --_suspendInvalidateMutex;
                }
            }

            private void RefreshIdentifiers()
            {
                Clear();

                int selectionStart = Math.Min(_owner.SelectionStart, _owner.SelectionEnd);
                int selectionLength = _owner.SelectionLength;
                _selectionLengthInBytes = _owner.Selection.Length;

                // берём только слова с нужными стилями
                if (_owner.SelectionLength > 0 && _owner.IsWordOfStyle(_owner.Selection.Start, _owner.Selection.Length, 11))
                {
                    _selectionLength = selectionLength;

                    var offset = -1;

                    string selectedText = _owner.GetText(selectionStart, selectionStart + _selectionLength);

                    // ищем контекст подсветки идентификатора, если находимся в коде функции
                    string contextText = null;
                    var currentFunction = _owner.ModuleStructure.Functions.FirstOrDefault(
                        func => selectionStart >= func.RelativeLocation.BeginPosition && selectionStart < func.RelativeLocation.EndPosition);

                    if (currentFunction != null)
                    {
                        // Filtering highlighted identificator:
                        var functionHeaderText = _owner.GetText(currentFunction.RelativeLocation.BeginPosition,
                                                                currentFunction.RelativeLocation.BeginPosition + currentFunction.HeaderLength);

                        // if symbols are not at the place where name suppose to be
                        if (selectionStart != currentFunction.RelativeLocation.BeginPosition + functionHeaderText.IndexOf(currentFunction.Name, functionHeaderText.IndexOf(currentFunction.FunctionKeyword) + currentFunction.FunctionKeyword.Length))
                        {
                            offset = currentFunction.RelativeLocation.BeginPosition;
                            contextText = _owner.GetText(offset, offset + currentFunction.RelativeLocation.Length);
                        }
                    }
                    // иначе подсвечиваем в модуле
                    if (contextText == null)
                    {
                        offset = 0;
                        contextText = _owner.Text;
                    }

                    // Starting at minus the length makes the first IndexOf search from index 0.
                    // After that, each search starts just past the previous match, so matches
                    // never overlap.
                    int matchedCharsCount = -selectedText.Length;

                    // The comparison ignores case, following the language's case-insensitive
                    // identifiers.
                    while ((matchedCharsCount = contextText.IndexOf(selectedText, matchedCharsCount + selectedText.Length, StringComparison.InvariantCultureIgnoreCase))
                        >= 0)
                    {
                        int pos = offset + matchedCharsCount;

                        // проверка, что слово именно идентификатор
                        var isValidWord = true;

                        int posInBytes = _owner._textAdapter.CharToByteIndex(pos);
                        int endPosInBytes = _owner._textAdapter.CharToByteIndex(pos + selectionLength);

                        // A text match counts only if every byte is styled as an identifier. This
                        // excludes hits inside comments, strings or keywords.
                        for (int i = posInBytes; i < endPosInBytes; i++)
                        {
                            if (_owner.GetStyleAt(i) != 11)
                            {
                                isValidWord = false;
                                break;
                            }
                        }

                        // The characters on either side must not be identifier-styled. For
                        // example, a selection "ab" does not match inside "abc".
                        if (isValidWord && _owner.GetStyleAt(_owner._textAdapter.CharToByteIndex(pos - 1)) != 11
                            && _owner.GetStyleAt(_owner._textAdapter.CharToByteIndex(pos + selectionLength)) != 11)
                        {
                            _identifierPositions.Add(pos);

                            // The occurrence that is the user's own selection becomes the current
                            // index for Ctrl+Shift+Up and Down.
                            if (selectionStart == pos)
                            {
                                // Запоминаем выделенный идентификатор как текущий
                                _selectedIdentifier = _identifierPositions.Count - 1;
                            }
                        }
                    }
                }
            }

            private void SelectCurrentIdentifier()
            {
                if (CurrentIdentifier != null)
                {
                    SuspendInvalidate();
                    _owner.SelectText(_owner._textAdapter.CharToByteIndex(CurrentIdentifier.Value), _owner._textAdapter.CharToByteIndex(CurrentIdentifier.Value + _selectionLength));
                    ResumeInvalidate();
                }
            }

            APEditControl _owner;
            int _suspendInvalidateMutex;

            int _selectionLengthInBytes = -1;
            int _selectionLength = -1;
            List<int> _identifierPositions = new List<int>();
            int _selectedIdentifier = -1;
        }
        #endregion
        #region Clipboard

        public void Paste()
        {
            // Intellisense is blocked during a paste. The inserted text would otherwise open or
            // update the completion list.
            _intellisenceBlocked = true;
            base.Paste();
            _intellisenceBlocked = false;
        }

        public bool CanCopy
        {
            // The copy and cut tests use the raw selection ends, so a selection made backwards,
            // with the end before the start, reports false.
            get { return SelectionEnd - SelectionStart > 0; }
        }

        public bool CanCut
        {
            get { return CanCopy; }
        }

        public bool CanPaste()
        {
            return Send(SCI_CANPASTE) != 0;
        }

        public void Copy()
        {
            // The array holds TabWidth null entries, and joining N entries gives N-1 separators.
            // With TabWidth 4, each tab becomes three non-breaking spaces.
            var tabReplacement = string.Join("&#160;", new string[TabWidth]);
            // The style cache is cleared for each copy so that font or colour changes made since
            // the last copy are picked up.
            _stylesCache = null;

            // The outer call passes the default style itself and no default. Every property of the
            // default style then goes on the wrapping pre element, while inner parts carry only
            // their differences. The text is not encoded again because the parts were already
            // encoded.
            var html = ProcessHtmlTag(GetHtmlText(SelectionStart, SelectionEnd), DefaultStyle, null, false, false, "pre").Replace("\t", tabReplacement);

            var data = new DataObject();
            data.SetData(DataFormats.Text, GetText(SelectionStart, SelectionEnd));
            data.SetData(DataFormats.Html, GetHtmlClipBoardData(html));
            // Text, HTML and RTF are placed on one data object so that the pasting program can
            // choose its format.
            data.SetData(DataFormats.Rtf, GetRtfText(SelectionStart, SelectionEnd));

            ClipboardHelper.Clear();
            ClipboardHelper.CopyDataToClipboard(data);
        }

        public void CopySelectedTextAsHtml()
        {
            var tabReplacement = string.Join("&#160;", new string[TabWidth]);
            _stylesCache = null;

            // This variant leaves out font family and size and puts the HTML markup as plain text
            // on the clipboard.
            var html = ProcessHtmlTag(GetHtmlText(SelectionStart, SelectionEnd), DefaultStyle, null, true, false, "span").Replace("\t", tabReplacement);

            var data = new DataObject();
            data.SetData(DataFormats.Text, html);

            ClipboardHelper.CopyDataToClipboard(data);
        }

        public void Cut()
        {
            Copy();
            // Cut copies first and then clears the selection, so a failed copy still removes the
            // text.
            Send(SCI_CLEAR);
        }

        public static object GetHtmlClipBoardData(string html)
        {
            var encoding = System.Text.Encoding.UTF8;

            // The CF_HTML header holds four byte offsets, each written as six zero-padded digits.
            // The text is first formatted with zeros so that the offsets can be measured, and the
            // real values take the same width. For example, if the bytes up to and including
            // "<HTML>" number 105, StartHTML becomes 000105 and nothing after it moves.
            string format = "Version:0.9\nStartHTML:{0:000000}\nEndHTML:{1:000000}\nStartFragment:{2:000000}\nEndFragment:{3:000000}\n<HTML>\n<HEAD>\n<meta http-equiv=\"Content-Type\" content=\"text/html; charset=" + encoding.WebName + "\">\n<TITLE>HTML clipboard</TITLE>\n</HEAD>\n<BODY>\n<!--StartFragment-->{4}<!--EndFragment-->\n</BODY>\n</HTML>\n";

            string placeholderText = string.Format(format, 0, 0, 0, 0, html);
            char[] chars = placeholderText.ToCharArray();

            // Offsets are counted in UTF-8 bytes, not characters. StartHTML points just past the
            // "<HTML>" tag, EndHTML at "</HTML>", StartFragment just past the start marker and
            // EndFragment at the end marker. Any non-ASCII text in the fragment moves the last two
            // offsets by more than its character count.
            string result = string.Format(format,
                encoding.GetByteCount(chars, 0, placeholderText.IndexOf("<HTML>") + "<HTML>".Length),
                encoding.GetByteCount(chars, 0, placeholderText.IndexOf("</HTML>")),
                encoding.GetByteCount(chars, 0, placeholderText.IndexOf("<!--StartFragment-->") + "<!--StartFragment-->".Length),
                encoding.GetByteCount(chars, 0, placeholderText.IndexOf("<!--EndFragment-->")),
                html);

            return new MemoryStream(encoding.GetBytes(result));
        }

        #endregion
        #region Html & Rtf Support

        /// <summary>
        /// Positions come in as characters and are turned into byte offsets, because the native
        /// call and the style array work in bytes.
        /// </summary>
        private unsafe List<KeyValuePair<string, byte>> GetStyledTextParts(int startPos, int endPos)
        {
            // Colouring is forced first so that the style bytes read back are current for the
            // whole range.
            Lexing.Colorize();

            int startByte = _textAdapter.CharToByteIndex(startPos);
            int endByte = _textAdapter.CharToByteIndex(endPos);
            int length = endByte - startByte;

            var styleBytes = new byte[length];
            var textBytes = new byte[length];

            fixed (byte* textPointer = textBytes, stylePointer = styleBytes)
            {
                EditorGetStyledText(Handle, startByte, endByte, textPointer, stylePointer);
            }

            string text = Encoding.GetString(textBytes);
            var parts = new List<KeyValuePair<string, byte>>();

            int bytePosition = 0;
            int charPosition = 0;

            while (bytePosition < length)
            {
                int partStart = bytePosition;

                // Neighbouring bytes with the same style form one part. The part's character count
                // is decoded from its bytes, so a multi-byte character is never split. For
                // example, a two-character token of two bytes each gives 4 bytes and 2 characters.
                while (bytePosition < length && styleBytes[bytePosition] == styleBytes[partStart])
                {
                    bytePosition++;
                }

                int charCount = Encoding.GetCharCount(textBytes, partStart, bytePosition - partStart);
                parts.Add(new KeyValuePair<string, byte>(text.Substring(charPosition, charCount), styleBytes[partStart]));
                charPosition += charCount;
            }

            return parts;
        }

        private string GetHtmlText(int startPosition, int endPosition)
        {
            var parts = this.GetStyledTextParts(Math.Min(startPosition, endPosition), Math.Max(startPosition, endPosition));

            var text = new StringBuilder();

            foreach (var part in parts)
            {
                text.Append(ProcessHtmlTag(part.Key, GetStyleDescriptionCached(part.Value), DefaultStyle));
            }

            return text.ToString();
        }

        private StyleDescriptor GetStyleDescriptionCached(byte styleNumber)
        {
            if (_stylesCache == null)
            {
                _stylesCache = new Dictionary<byte, StyleDescriptor>();
            }

            if (!_stylesCache.ContainsKey(styleNumber))
            {
                _stylesCache[styleNumber] = this.GetStyleDescription(styleNumber);
            }

            return _stylesCache[styleNumber];
        }

        private StyleDescriptor DefaultStyle
        {
            get { return this.GetStyleDescriptionCached(0); }
        }

        private string GetRtfText(int startPosition, int endPosition)
        {
            int begin = Math.Min(startPosition, endPosition);
            int end = Math.Max(startPosition, endPosition);

            // The capacity is only an estimate of header size plus about two characters per source
            // character. The builder grows past it if needed.
            StringBuilder builder = new StringBuilder(2000 + (end - begin) * 2);

            builder.Append(@"{\rtf1\ansi\deff0 {\colortbl;");

            // color definitions
            for (byte i = 0; i < 32; i++)
            {
                var style = GetStyleDescriptionCached(i);
                builder.Append("\\red");
                builder.Append(style.ForegroundColor.R);
                builder.Append("\\green");
                builder.Append(style.ForegroundColor.G);
                builder.Append("\\blue");
                builder.Append(style.ForegroundColor.B);
                builder.Append(";");
            }

            builder.Append("}");
            builder.Append("\n{\\fonttbl");

            // font definitions
            for (byte i = 0; i < 32; i++)
            {
                var style = GetStyleDescriptionCached(i);
                builder.Append("{\\f");
                builder.Append(i);
                builder.Append(" ");
                builder.Append(style.Font);
                builder.Append(";}");
            }

            builder.Append("}\n");

            var italicBuilder = new SimpleTagBuilder(@"\i", @"\i0", builder);
            var boldBuilder = new SimpleTagBuilder(@"\b", @"\b0", builder);
            var smallCapsBuilder = new SimpleTagBuilder(@"\scaps", @"\scaps0", builder);
            var capsBuilder = new SimpleTagBuilder(@"\caps", @"\caps0", builder);
            var outlinedBuilder = new SimpleTagBuilder(@"\outl", @"\outl0", builder);

            foreach (var part in this.GetStyledTextParts(Math.Min(startPosition, endPosition), Math.Max(startPosition, endPosition)))
            {
                string text = part.Key;

                // Backslash is escaped before the braces so that the escapes added for braces are
                // not escaped again.
                text = text.Replace(@"\", @"\\");
                text = text.Replace(@"{", @"\{");
                text = text.Replace(@"}", @"\}");
                // "\r\n" is replaced first so that a Windows line break becomes one \line and not
                // two.
                text = text.Replace("\r\n", @"\line");
                text = text.Replace("\n", @"\line");
                text = text.Replace("\r", @"\line");

                text = text.Replace("\t", @"\tab");

                builder.Append("\n\\cf");
                // The colour table starts with an empty entry after "\colortbl;", so the colour
                // for style i sits at index i + 1.
                builder.Append(part.Value + 1);
                builder.Append("\\f");
                builder.Append(part.Value);

                var style = GetStyleDescriptionCached(part.Value);

                builder.Append("\\fs");
                // RTF font sizes are given in half-points. A 10 pt style becomes \fs20.
                builder.Append(style.FontSize * 2);

                using (italicBuilder.Open(style.Italic))
                {
                    using (boldBuilder.Open(style.Bold))
                    {
                        using (smallCapsBuilder.Open(style.CaseStyle == StyleCase.Lower))
                        {
                            using (capsBuilder.Open(style.CaseStyle == StyleCase.Upper))
                            {
                                using (outlinedBuilder.Open(style.Underline))
                                {
                                    builder.Append("\n");
                                    builder.Append(text);
                                    // The continue still disposes each nested builder, innermost
                                    // first. This closes \outl, \caps, \scaps, \b and \i in
                                    // reverse order after every part.
                                    continue;
                                }
                            }
                        }
                    }
                }
            }

            builder.Append("}");

            return builder.ToString();
        }

        private string ProcessHtmlTag(string text, StyleDescriptor style, StyleDescriptor defaultStyle, bool excludeFormParams = false, bool encodeText = true, string tag = "span")
        {
            if (String.IsNullOrEmpty(tag))
            {
                throw new ArgumentNullException("tag");
            }

            var resultingText = encodeText ? HttpUtility.HtmlEncode(text) : text;

            // Text in the default style is written without a tag. An HTML copy of plain code
            // therefore has no span for each part.
            if (style.Equals(defaultStyle))
            {
                return resultingText;
            }

            return String.Format("<{8} style=\"{0}{1}{2}{3}{4}{5}{6}\">{7}</{8}>",
                                 !excludeFormParams ? ProcessStyleTagProperty("font-family", style, defaultStyle, st => '\'' + st.Font + '\'') : "",
                                 !excludeFormParams ? ProcessStyleTagProperty("font-size", style, defaultStyle, st => st.FontSize + "pt") : "",
                                 ProcessStyleTagProperty("font-weigh", style, defaultStyle, st => st.Bold ? "bold" : "normal"),
                                 ProcessStyleTagProperty("font-style", style, defaultStyle, st => st.Italic ? "italic" : "normal"),
                                 ProcessStyleTagProperty("text-decoration", style, defaultStyle, st => st.Underline ? "underline" : "none"),
                                 ProcessStyleTagProperty("color", style, defaultStyle, st => ColorTranslator.ToHtml(st.ForegroundColor)),
                                 ProcessStyleTagProperty("text-transform", style, defaultStyle, st => st.CaseStyle == StyleCase.Lower ? "lowercase"
                                                                                                       : (st.CaseStyle == StyleCase.Upper ? "uppercase" : "none")),
                                 resultingText,
                                 tag);
        }

        private string ProcessStyleTagProperty(string property, StyleDescriptor style, StyleDescriptor defaultStyle, Func<StyleDescriptor, string> valueFunc)
        {
            var value = valueFunc(style);
            // A property is written only when it differs from the default style. With no default
            // style, every property is written, as for the outer pre or span wrapper.
            if (defaultStyle == null || value != valueFunc(defaultStyle))
            {
                return String.Format("{0}: {1}; ", property, value).Trim();
            }
            else
            {
                return "";
            }
        }

        private class SimpleTagBuilder : IDisposable
        {
            private readonly StringBuilder _builder;

            public readonly string OpeningTag;
            public readonly string ClosingTag;

            private bool _isOpened;

            public SimpleTagBuilder(string openingTag, string closingTag, StringBuilder builder)
            {
                _builder = builder;
                OpeningTag = openingTag;
                ClosingTag = closingTag;
            }

            public SimpleTagBuilder Open(bool write = true)
            {
                // Opening a builder twice without closing it throws. Open(false) leaves it closed,
                // so the matching Close writes nothing.
                if (_isOpened)
                {
                    throw new InvalidOperationException("Tag is already opened");
                }

                if (write)
                {
                    _builder.Append(this.OpeningTag);
                    _isOpened = true;
                }

                return this;
            }

            public void Close()
            {
                if (_isOpened)
                {
                    _builder.Append(this.ClosingTag);
                    _isOpened = false;
                }
            }

            void IDisposable.Dispose()
            {
                Close();
            }
        }
        #endregion
        #region Go to coolisions and other crap

        private void emGoToDefinition_Click(object sender, EventArgs e)
        {
            int startPosition, endPosition;
            var currentWord = this.GetWordAtPosition(CursorPosition, out startPosition, out endPosition);

            // When the word is the name of the remembered current function, the editor jumps
            // straight to it.
            if (_currentFunction != null && _currentFunction.Name == currentWord)
            {
                GoToFunction(_currentFunction.Name, _currentFunction.RelativeLocation.FirstLine);
                return;
            }

            if (currentWord.Trim().Length > 0)
            {
                int i = 0;

                // The search in the local module is exact and case-sensitive.
                while (i < FunctionDefinitions.Length && FunctionDefinitions[i].Name.CompareTo(currentWord) != 0)
                {
                    i++;
                }

                if (i == FunctionDefinitions.Length)
                {
                    // Локализовать метод в отдельном модуле

                    L9Type res;

                    var lineNmbr = _textAdapter.ByteToCharIndex(GetLineStartPosition(this.Line));
                    var pos = _textAdapter.ByteToCharIndex(startPosition);

                    IntellisenceHelper.GetPossibleIntellisenceItems(this.Text, ConfigurationModule, pos, lineNmbr, out res);

                    // If the word is a member of a module, global and secondary global modules are
                    // searched without regard to case, and the document that defines it is
                    // activated.
                    if (res is L9TypeModule)
                    {
                        foreach (ConfigurationModule mainModule in ConfigurationDocument.Current.GlobalModules.Nodes.Where(node => node is GlobalModule || node is SecondaryGlobalModule))
                        {
                            var funcDefinition = ModulesManager.GetModule(mainModule).Functions.FirstOrDefault(m => string.Compare(m.Name, currentWord, StringComparison.InvariantCultureIgnoreCase) == 0);

                            if (funcDefinition != null)
                            {
                                var document = EditorDocumentsManager.AllDocuments.Where(doc => doc is ModuleDocument).Cast<ModuleDocument>().First(doc => doc.Module == mainModule);
                                document.Activate();
                                document.GetCodeEditor().GoToFunctionDefinition(funcDefinition);
                            }
                        }
                    }
                }
                else
                {
                    GoToFunction(FunctionDefinitions[i].Name, FunctionDefinitions[i].RelativeLocation.FirstLine);
                }
            }
        }

        #endregion

        #region Rename
        private readonly string _letters = @"ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyzАБВГДЕЁЖЗИЙКЛМНОПРСТУФХЦЧШЩЪЫЬЭЮЯабвгдеёжзийклмнопрстуфхцчшщъыьэюя";
        private readonly string _numbers = @"1234567890";

        string _currentWordFull;
        bool _isFunc;

        private void emRename_Click(object sender, EventArgs e)
        {
            _currentWordFull = GetCurrentWordFull(out _isFunc);

            // Renaming needs a name that begins with a letter or underscore.
            if (_currentWordFull.Length <= 0 || _currentWordFull.IndexOfAny((_letters + "_").ToCharArray()) < 0 || !(_letters + "_").Contains(_currentWordFull[0]))
            {
                WindowManager.ShowErrorMessage(Program.Language["CE_SelectObjectToRename"], WindowManager.AdditionalInfoElementType.None);
                return;
            }

            var form = new UI.Forms.RenameForm(_currentWordFull, _isFunc);
            var helper = new System.Windows.Interop.WindowInteropHelper(form);
            helper.Owner = MainForm.Current.Handle;
            form.ShowDialog();
        }

        private unsafe string GetCurrentWordFull(out bool isFunction)
        {
            var allValidLetters = _letters + _numbers + "_";
            var constructionBreakingLetters = allValidLetters + ".(";

            fixed (byte* wordChars = Encoding.GetBytes(constructionBreakingLetters))
            {
                this.Send(SCI_SETWORDCHARS, IntPtr.Zero, (IntPtr)wordChars);
            }

            int currentCursorPosition = CursorPosition;

            int word_start;
            int word_end;
            // '.' and '(' briefly count as word characters, so the word read here runs through a
            // call's parenthesis. The normal word characters are restored right after.
            string s = this.GetWordAtPosition(currentCursorPosition, out word_start, out word_end);
            
            fixed (byte* wordChars = Encoding.GetBytes(allValidLetters))
            {
                this.Send(SCI_SETWORDCHARS, IntPtr.Zero, (IntPtr)wordChars);
            }
            
            // The end is measured again with normal word characters, so it stops before any dot or
            // parenthesis.
            word_end = Send(SCI_WORDENDPOSITION, new IntPtr(currentCursorPosition), new IntPtr(1));
            isFunction = false;


            if (word_end > word_start)
            {
                var buffer = new byte[word_end - word_start];
                string wordStr;
                int pos2;

                fixed (byte* textPointer = buffer)
                {
                    EditorGetTextRange(Handle, textPointer, word_start, word_end);
                }
                wordStr = Encoding.GetString(buffer);

                // Only the part after the last '(' is kept, so the argument is renamed and not the
                // call in front of it.
                pos2 = wordStr.LastIndexOf('(');
                if (pos2 >= 0)
                {
                    wordStr = wordStr.Substring(pos2 + 1, wordStr.Length - pos2 - 1);
                    s = s.Substring(pos2 + 1, s.Length - pos2 - 1);
                }

                // A '(' right after the identifier in the wider word means it is a function call.
                if (s.Length > wordStr.Length)
                    if (s[wordStr.Length] == '(')
                        isFunction = true;

                s = wordStr;
            }
            
            // Leading characters that are not letters or underscore, such as digits, are removed.
            while (s.Length > 0 && !(_letters + "_").Contains(s[0]))
            {
                s = s.Remove(0, 1);
            }
            return s;

        }
        #endregion

        #region Formatting

        private void AppendLineWithIndent(StringBuilder stringBuilder, int lineNumber, string singleIndent, int indentsCount)
        {
            string line = GetLine(lineNumber).TrimStart(' ', '\t');

            // A line that starts with '/' gets one level less than the code around it.
            if (line.Length > 0 && line[0] == '/')
            {
                indentsCount--;
            }

            for (int i = 0; i < indentsCount; i++)
            {
                stringBuilder.Append(singleIndent);
            }

            stringBuilder.Append(line);
        }

        private string GetFormattedText(IEnumerable<IL9Construction> constructions, string singleIndent, int firstLine, int lastLine)
        {
            var beginEndConstructions = new Stack<IBeginEndConstruction>();
            var sb = new StringBuilder();
            int lastProcessedLine = firstLine - 1;
            int ifCount = 0;

            foreach (var construction in constructions)
            {
                var beginEndConstruction = construction as IBeginEndConstruction;

                if (beginEndConstruction != null)
                {
                    
                    // A construction that closes the innermost open block removes it before its
                    // own line is indented, so the closing keyword lines up with the opener.
                    if (beginEndConstructions.Count > 0 && beginEndConstructions.Peek().EndsByConstruction(beginEndConstruction))
                    {
                        beginEndConstructions.Pop();
                    }
                }

                var location = construction.GetAbsoluteLocation();

                for (int i = lastProcessedLine + 1; i <= location.FirstLine; i++)
                {
                    AppendLineWithIndent(sb, i, singleIndent, beginEndConstructions.Count);
                }

                // The lines after the first line of a construction get one more level as
                // continuation lines.
                for (int i = location.FirstLine + 1; i <= location.LastLine; i++)
                {
                    AppendLineWithIndent(sb, i, singleIndent, beginEndConstructions.Count + 1);
                }

                lastProcessedLine = location.LastLine;

                // A block whose body is a single statement is closed after the next construction
                // that does not open a block.
                if (beginEndConstruction == null || beginEndConstruction.BlockLength == OperatorsBlockLength.NoOperators)
                {
                    if (beginEndConstructions.Count > 0 && beginEndConstructions.Peek().BlockLength == OperatorsBlockLength.SingleOperator)
                    {
                        beginEndConstructions.Pop();
                        continue;
                    }
                }
                if (beginEndConstruction != null && beginEndConstruction.BlockLength != OperatorsBlockLength.NoOperators)
                {
                    beginEndConstructions.Push(beginEndConstruction);
                    ifCount++;
                }
            }

            // Lines after the last construction are written without indentation.
            for (int i = lastProcessedLine + 1; i <= lastLine; i++)
            {
                AppendLineWithIndent(sb, i, singleIndent, 0);
            }

            return sb.ToString();
        }

        public void Format()
        {
            int saveLine = Line;

            // Constructions are handled in list order: variable definitions, then function bodies,
            // then module code. Line gaps are filled in as they come.
            var constructions = new List<IL9Construction>(ModuleStructure.VariableDefinitions.Cast<IL9Construction>());
            constructions.AddRange(ModuleStructure.Functions.SelectMany(f => f.NestedConstructions));
            constructions.AddRange(ModuleStructure.CodeConstructions);

            // Formatting replaces the whole text, which clears the selection. The caret goes back
            // to the start of the line it was on.
            this.Text = GetFormattedText(constructions, "\t", 0, this.LineCount - 1);
            this.SelectionStart = this.SelectionEnd = _textAdapter.ByteToCharIndex(GetLineStartPosition(saveLine));
        }

        private void emFormat_Click(object sender, EventArgs e)
        {
            Format();
        }

        #endregion

        #region Native structures

        private struct NMHDR
        {
            public IntPtr hWnd;
            public int id;
            public int code;
        }

        private struct SCNotification
        {
            public NMHDR nmhdr;
            public readonly int position;
            public readonly char ch;
            public readonly int modifiers;
            public readonly int modificationType;
            public readonly IntPtr text;
            public readonly int length;
            public readonly int linesAdded;
            public readonly int message;
            public readonly IntPtr wParam;
            public readonly IntPtr lParam;
            public readonly int line;
            public readonly int foldLevelNow;
            public readonly int foldLevelPrev;
            public readonly int margin;
            public readonly int listType;
            public readonly int x;
            public readonly int y;
        }

        public struct TRACKMOUSEEVENT
        {
            public long cbSize;
            public long dwFlags;
            public long hwndTrack;
            public long dwHoverTime;
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private ContextMenuStrip eMenu;
        private ToolStripMenuItem emUndo;
        private ToolStripMenuItem emFuncList;
        private ToolStripMenuItem emRedo;
        private ToolStripSeparator emSep1;
        private ToolStripMenuItem emCut;
        private ToolStripMenuItem emCopy;
        private ToolStripMenuItem emPaste;
        private ToolStripSeparator emSep2;
        private ToolStripMenuItem emSelAll;
        private ToolStripMenuItem emComm;
        private ToolStripSeparator emSep3;
        private System.Windows.Forms.Timer timer;
        private ToolTip dictionaryTip;
        private ToolStripMenuItem miBookmarks;
        private ToolStripMenuItem emCodeBlocks;
        private ToolStripMenuItem emCollapseAllCodeBlocks;
        private ToolStripMenuItem emExpandAllCodeBlocks;
        private ToolStripMenuItem emGoToLine;
        private ToolStripMenuItem emGoToDefinition;
        private ToolStripMenuItem emRename;
        private ToolStripMenuItem emFormat;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ScintillaNet.Style callTipStyle = new ScintillaNet.Style();
            ScintillaNet.Style defaultStyle = new ScintillaNet.Style();
            this.eMenu = new ContextMenuStrip(this.components);
            this.emUndo = new ToolStripMenuItem();
            this.emRedo = new ToolStripMenuItem();
            this.emSep1 = new ToolStripSeparator();
            this.emCut = new ToolStripMenuItem();
            this.emCopy = new ToolStripMenuItem();
            this.emPaste = new ToolStripMenuItem();
            this.emSep2 = new ToolStripSeparator();
            this.emComm = new ToolStripMenuItem();
            this.emCodeBlocks = new ToolStripMenuItem();
            this.emCollapseAllCodeBlocks = new ToolStripMenuItem();
            this.emExpandAllCodeBlocks = new ToolStripMenuItem();
            this.emSep3 = new ToolStripSeparator();
            this.emSelAll = new ToolStripMenuItem();
            this.emFuncList = new ToolStripMenuItem();
            this.emGoToLine = new ToolStripMenuItem();
            this.emGoToDefinition = new ToolStripMenuItem();
            this.miBookmarks = new ToolStripMenuItem();
            this.emRename = new ToolStripMenuItem();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.dictionaryTip = new ToolTip(this.components);
            this.emFormat = new ToolStripMenuItem();
            this.eMenu.SuspendLayout();
            ((ISupportInitialize)this).BeginInit();
            this.SuspendLayout();
            // 
            // eMenu
            // 
            this.eMenu.Items.AddRange(new ToolStripItem[] {
            this.emUndo,
            this.emRedo,
            this.emSep1,
            this.emCut,
            this.emCopy,
            this.emPaste,
            this.emSep2,
            this.emComm,
            this.emFormat,
            this.emCodeBlocks,
            this.emSep3,
            this.emSelAll,
            this.emFuncList,
            this.emGoToLine,
            this.emGoToDefinition,
            this.miBookmarks,
            this.emRename});
            this.eMenu.Name = "eMenu";
            this.eMenu.Size = new Size(187, 330);
            this.eMenu.Opening += new CancelEventHandler(this.eMenu_Opening);
            // 
            // emUndo
            // 
            this.emUndo.Enabled = false;
            this.emUndo.Name = "emUndo";
            this.emUndo.ShortcutKeyDisplayString = "Ctrl + Z";
            this.emUndo.Size = new Size(186, 22);
            this.emUndo.Text = "Undo";
            // 
            // emRedo
            // 
            this.emRedo.Enabled = false;
            this.emRedo.Name = "emRedo";
            this.emRedo.ShortcutKeyDisplayString = "Ctrl + Y";
            this.emRedo.Size = new Size(186, 22);
            this.emRedo.Text = "Redo";
            // 
            // emSep1
            // 
            this.emSep1.Name = "emSep1";
            this.emSep1.Size = new Size(183, 6);
            // 
            // emCut
            // 
            this.emCut.Enabled = false;
            this.emCut.Image = Resources.MainToolbar_Cut;
            this.emCut.Name = "emCut";
            this.emCut.ShortcutKeyDisplayString = "Ctrl + X";
            this.emCut.Size = new Size(186, 22);
            this.emCut.Text = "Cut";
            // 
            // emCopy
            // 
            this.emCopy.Enabled = false;
            this.emCopy.Image = Resources.MainToolbar_Copy;
            this.emCopy.Name = "emCopy";
            this.emCopy.ShortcutKeyDisplayString = "Ctrl + C";
            this.emCopy.Size = new Size(186, 22);
            this.emCopy.Text = "Copy";
            // 
            // emPaste
            // 
            this.emPaste.Enabled = false;
            this.emPaste.Image = Resources.MainToolbar_PasteFromClipBoard;
            this.emPaste.Name = "emPaste";
            this.emPaste.ShortcutKeyDisplayString = "Ctrl + V";
            this.emPaste.Size = new Size(186, 22);
            this.emPaste.Text = "Paste";
            // 
            // emSep2
            // 
            this.emSep2.Name = "emSep2";
            this.emSep2.Size = new Size(183, 6);
            // 
            // emComm
            // 
            this.emComm.Name = "emComm";
            this.emComm.ShortcutKeyDisplayString = "";
            this.emComm.Size = new Size(186, 22);
            this.emComm.Text = "Comment";
            // 
            // emCodeBlocks
            // 
            this.emCodeBlocks.DropDownItems.AddRange(new ToolStripItem[] {
            this.emCollapseAllCodeBlocks,
            this.emExpandAllCodeBlocks});
            this.emCodeBlocks.Name = "emCodeBlocks";
            this.emCodeBlocks.Size = new Size(186, 22);
            this.emCodeBlocks.Text = "Code Blocks";
            // 
            // emCollapseAllCodeBlocks
            // 
            this.emCollapseAllCodeBlocks.Name = "emCollapseAllCodeBlocks";
            this.emCollapseAllCodeBlocks.ShortcutKeyDisplayString = "Ctrl + Shift + -";
            this.emCollapseAllCodeBlocks.Size = new Size(287, 22);
            this.emCollapseAllCodeBlocks.Text = "Collapse All Code Blocks";
            // 
            // emExpandAllCodeBlocks
            // 
            this.emExpandAllCodeBlocks.Name = "emExpandAllCodeBlocks";
            this.emExpandAllCodeBlocks.ShortcutKeyDisplayString = "Ctrl + Shift + +";
            this.emExpandAllCodeBlocks.Size = new Size(287, 22);
            this.emExpandAllCodeBlocks.Text = "Expand All Code Blocks";
            // 
            // emSep3
            // 
            this.emSep3.Name = "emSep3";
            this.emSep3.Size = new Size(183, 6);
            // 
            // emSelAll
            // 
            this.emSelAll.Name = "emSelAll";
            this.emSelAll.ShortcutKeyDisplayString = "Ctrl + A";
            this.emSelAll.Size = new Size(186, 22);
            this.emSelAll.Text = "Select All";
            // 
            // emFuncList
            // 
            this.emFuncList.Name = "emFuncList";
            this.emFuncList.ShortcutKeyDisplayString = "";
            this.emFuncList.Size = new Size(186, 22);
            this.emFuncList.Text = "Jump to";
            this.emFuncList.Click += new EventHandler(this.emFuncList_Click);
            // 
            // emGoToLine
            // 
            this.emGoToLine.Name = "emGoToLine";
            this.emGoToLine.Size = new Size(186, 22);
            this.emGoToLine.Text = "Go To Line";
            // 
            // emGoToDefinition
            // 
            this.emGoToDefinition.Name = "emGoToDefinition";
            this.emGoToDefinition.ShortcutKeyDisplayString = "F12";
            this.emGoToDefinition.ShortcutKeys = Keys.F12;
            this.emGoToDefinition.Size = new Size(186, 22);
            this.emGoToDefinition.Text = "Go To Definition";
            this.emGoToDefinition.Click += new EventHandler(this.emGoToDefinition_Click);
            // 
            // miBookmarks
            // 
            this.miBookmarks.Name = "miBookmarks";
            this.miBookmarks.Size = new Size(186, 22);
            this.miBookmarks.Text = "Bookmarks";
            // 
            // emRename
            // 
            this.emRename.Name = "emRename";
            this.emRename.Size = new Size(186, 22);
            this.emRename.Text = "Rename";
            this.emRename.Click += new EventHandler(this.emRename_Click);
            // 
            // timer
            // 
            this.timer.Interval = 600;
            this.timer.Tick += new EventHandler(this.timer_Tick);
            // 
            // emFormat
            // 
            this.emFormat.Name = "emFormat";
            this.emFormat.ShortcutKeyDisplayString = "Alt+Shift+F";
            this.emFormat.Size = new Size(186, 22);
            this.emFormat.Text = "Format";
            this.emFormat.Click += new EventHandler(this.emFormat_Click);
            // 
            // APEditControl
            // 
            this.CallTip.BackColor = Color.FromArgb(255, 255, 255);
            this.CallTip.ForeColor = Color.FromArgb(128, 128, 128);
            this.ContextMenuStrip = this.eMenu;
            this.Margin = new Padding(0);
            this.Size = new Size(407, 318);
            this.Styles.BraceBadStyle.BackColor = Color.FromArgb(255, 255, 255);
            this.Styles.BraceBadStyle.ForeColor = Color.FromArgb(0, 0, 0);
            this.Styles.BraceLightStyle.BackColor = Color.FromArgb(255, 255, 255);
            this.Styles.BraceLightStyle.ForeColor = Color.FromArgb(0, 0, 0);
            callTipStyle.BackColor = Color.FromArgb(255, 255, 255);
            callTipStyle.ForeColor = Color.FromArgb(128, 128, 128);
            this.Styles.CallTipStyle = callTipStyle;
            this.Styles.ControlCharStyle.BackColor = Color.FromArgb(255, 255, 255);
            this.Styles.ControlCharStyle.ForeColor = Color.FromArgb(0, 0, 0);
            defaultStyle.BackColor = SystemColors.Window;
            defaultStyle.ForeColor = Color.FromArgb(0, 0, 0);
            this.Styles.DefaultStyle = defaultStyle;
            this.Styles.IndentGuideStyle.BackColor = Color.FromArgb(255, 255, 255);
            this.Styles.IndentGuideStyle.ForeColor = Color.FromArgb(0, 0, 0);
            this.Styles.LineNumberStyle.BackColor = Color.FromArgb(240, 240, 240);
            this.Styles.LineNumberStyle.ForeColor = Color.FromArgb(0, 0, 0);
            this.eMenu.ResumeLayout(false);
            ((ISupportInitialize)this).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
