// Stand-in for the native APEditor_dll.dll (managed side): the native shim in native/ hands its eleven exports here; this answers them from the Scintilla stand-in's state and styles L9 code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ScintillaNet
{
    public static class APEditor
    {
        // Style numbers of the editor's lexer (the C-like numbering the code editor reads back).
        public const byte StyleDefault = 0, StyleComment = 2, StyleNumber = 4, StyleKeyword = 5, StyleString = 6, StyleOperator = 10,
            StyleIdentifier = 11, StyleStringEol = 12, StyleHighlight = 14, StyleConstant = 16;

        private delegate IntPtr DispatchFunction(int function, IntPtr editor, IntPtr a, IntPtr b, IntPtr c, IntPtr d);

        [DllImport("APEditor_dll")]
        private static extern void APEditor_SetDispatcher(DispatchFunction function);

        private static DispatchFunction _dispatcher;

        /// <summary>Hands the native library the function its exports call; without the library (no native build) nothing is registered.</summary>
        internal static void Register()
        {
            if (_dispatcher != null)
            {
                return;
            }

            _dispatcher = Dispatch;
            try
            {
                APEditor_SetDispatcher(_dispatcher);
            }
            catch (DllNotFoundException)
            {
            }
            catch (EntryPointNotFoundException)
            {
            }
        }

        private static IntPtr Dispatch(int function, IntPtr handle, IntPtr a, IntPtr b, IntPtr c, IntPtr d)
        {
            var editor = Control.FromHandle(handle) as Scintilla;
            if (editor == null)
            {
                return IntPtr.Zero;
            }

            try
            {
                return (IntPtr)Call(editor, function, a, b, c, d);
            }
            catch (Exception e)
            {
                // An exception can't travel back through the native frames: it is reported here.
                Console.Error.WriteLine("APEditor_dll stand-in: " + e);
                return IntPtr.Zero;
            }
        }

        /// <summary>The eleven exports: 0 EditorInitialize, 1 EditorSend, 2 EditorGetStyledText, 3 EditorGetTextRange, 4 EditorIsSelCom,
        /// 5 EditorSetFont, 6 EditorScrollToLine, 7 EditorSelectText, 8 EditorShiftEnter, 9 CheckOpenBrace, 10 CheckBraces.</summary>
        public static long Call(Scintilla editor, int function, IntPtr a, IntPtr b, IntPtr c, IntPtr d)
        {
            int ia = (int)a.ToInt64(), ib = (int)b.ToInt64(), ic = (int)c.ToInt64();
            switch (function)
            {
                case 0: Initialize(editor); return 1;
                case 1: return editor.SendMessageDirect((uint)ia, b, c);
                case 2: return CopyRange(editor, ia, ib, c, d);
                case 3: return CopyRange(editor, ib, ic, a, IntPtr.Zero);
                case 4: return IsSelectionComment(editor) ? 1 : 0;
                case 5: SetFont(editor, FontName(a), ib, ic != 0); return 1;
                case 6: ScrollToLine(editor, ia, ib != 0); return 0;
                case 7:
                    if (ia < 0 && ib < 0)
                    {
                        editor.SetSelection(editor.DocumentText.Length, 0);
                    }
                    else
                    {
                        editor.SetSelectionBytes(ib, ia);
                    }

                    return 0;
                case 8: editor.ReplaceSelection("\r\n"); return 0;
                case 9:
                    int position = editor.CharIndex(ia);
                    return position < editor.DocumentText.Length && "([{".IndexOf(editor.DocumentText[position]) >= 0 ? 1 : 0;
                case 10: CheckBraces(editor, editor.CharIndex(ia)); return 0;
                default: return 0;
            }
        }

        /// <summary>Takes over the window: the container lexer and the colours of its styles.</summary>
        private static void Initialize(Scintilla editor)
        {
            editor.ContainerLexer = Colorize;
            var colours = new Dictionary<int, Color>
            {
                { StyleComment, Color.Green }, { StyleNumber, Color.Teal }, { StyleKeyword, Color.Blue }, { StyleString, Color.Brown },
                { StyleStringEol, Color.Brown }, { StyleConstant, Color.DarkBlue }
            };
            for (int i = 0; i < 32; i++)
            {
                editor.Styles[i].BackColor = editor.Styles.DefaultStyle.BackColor;
                editor.Styles[i].ForeColor = colours.ContainsKey(i) ? colours[i] : editor.Styles.DefaultStyle.ForeColor;
            }

            editor.Styles[StyleHighlight].BackColor = Color.FromArgb(255, 240, 160);
            editor.Lexing.Colorize();
        }

        /// <summary>Copies the bytes of a range, and the style of each byte, into native buffers.</summary>
        private static int CopyRange(Scintilla editor, int start, int end, IntPtr text, IntPtr styles)
        {
            int from = editor.CharIndex(Math.Min(start, end)), to = editor.CharIndex(Math.Max(start, end));
            int offset = 0;
            for (int c = from; c < to; c++)
            {
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(editor.DocumentText.Substring(c, 1));
                foreach (byte value in bytes)
                {
                    if (text != IntPtr.Zero)
                    {
                        Marshal.WriteByte(text, offset, value);
                    }

                    if (styles != IntPtr.Zero)
                    {
                        Marshal.WriteByte(styles, offset, editor.GetStyleAt(c));
                    }

                    offset++;
                }
            }

            return offset;
        }

        /// <summary>True when every non-blank line the selection touches starts with "//".</summary>
        private static bool IsSelectionComment(Scintilla editor)
        {
            int first = editor.LineFromChar(editor.SelectionMin), last = editor.LineFromChar(editor.SelectionMax);
            var lines = Enumerable.Range(first, last - first + 1).Select(line => editor.LineText(line).Trim()).Where(line => line.Length > 0).ToList();
            return lines.Count > 0 && lines.All(line => line.StartsWith("//"));
        }

        /// <summary>The font name arrives as a char array with no terminator of its own: the longest leading part that names an
        /// installed family is taken, else the text up to the first control byte (at most 31 chars, the Win32 face name limit).</summary>
        private static string FontName(IntPtr pointer)
        {
            var name = new System.Text.StringBuilder();
            for (int i = 0; i < 31 && Marshal.ReadByte(pointer, i) >= 0x20; i++)
            {
                name.Append((char)Marshal.ReadByte(pointer, i));
            }

            var families = new HashSet<string>(FontFamily.Families.Select(family => family.Name), StringComparer.OrdinalIgnoreCase);
            for (int length = name.Length; length > 0; length--)
            {
                if (families.Contains(name.ToString(0, length)))
                {
                    return name.ToString(0, length);
                }
            }

            return name.ToString();
        }

        private static void SetFont(Scintilla editor, string name, int size, bool italic)
        {
            var font = new Font(string.IsNullOrEmpty(name) ? FontFamily.GenericMonospace.Name : name, Math.Max(1, size), italic ? FontStyle.Italic : FontStyle.Regular);
            for (int i = 0; i <= StyleCollection.LineNumber; i++)
            {
                editor.Styles[i].Font = font;
            }

            editor.Invalidate();
        }

        /// <summary>Puts a line (or the line of a position) at the top of the view, unfolded, with the caret at its start.</summary>
        private static void ScrollToLine(Scintilla editor, int line, bool isLine)
        {
            if (!isLine)
            {
                line = editor.LineFromChar(editor.CharIndex(line));
            }

            line = Math.Max(0, Math.Min(line, editor.LineCount - 1));
            editor.SendMessageDirect(2232, (IntPtr)line, IntPtr.Zero);
            int start = editor.LineStartChar(line);
            editor.SetSelection(start, start);
            editor.SetFirstVisibleLine(line);
        }

        /// <summary>Marks the brace next to the caret and its partner, or the brace alone when it has none.</summary>
        private static void CheckBraces(Scintilla editor, int position)
        {
            string text = editor.DocumentText;
            const string braces = "()[]{}";
            int at = position < text.Length && braces.IndexOf(text[position]) >= 0 ? position
                : position > 0 && braces.IndexOf(text[position - 1]) >= 0 ? position - 1 : -1;
            editor.BraceHighlightA = at;
            editor.BraceHighlightB = -1;
            editor.BraceBad = false;
            if (at >= 0 && !IsCommentOrString(editor.GetStyleAt(at)))
            {
                int kind = braces.IndexOf(text[at]);
                char open = braces[kind & ~1], close = braces[kind | 1];
                int step = kind % 2 == 0 ? 1 : -1, depth = 0;
                for (int i = at; i >= 0 && i < text.Length; i += step)
                {
                    if (IsCommentOrString(editor.GetStyleAt(i)))
                    {
                        continue;
                    }

                    depth += text[i] == open ? step : text[i] == close ? -step : 0;
                    if (depth == 0)
                    {
                        editor.BraceHighlightB = i;
                        break;
                    }
                }

                editor.BraceBad = editor.BraceHighlightB < 0;
            }
            else
            {
                editor.BraceHighlightA = -1;
            }

            editor.Invalidate();
        }

        private static bool IsCommentOrString(byte style) => style == StyleComment || style == StyleString || style == StyleStringEol;

        /// <summary>The container lexer: styles L9 tokens and sets fold levels from the block keywords (keyword sets 2 and 3).</summary>
        public static void Colorize(Scintilla editor)
        {
            Func<int, HashSet<string>> words = set => new HashSet<string>((editor.Lexing.Keywords[set] ?? string.Empty).ToLowerInvariant().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
            HashSet<string> keywords = words(0), constants = words(1), openers = words(2), closers = words(3);
            string text = editor.DocumentText;
            int depth = 0;

            for (int line = 0; line < editor.LineCount; line++)
            {
                int start = editor.LineStartChar(line), end = editor.LineEndChar(line), startDepth = depth;
                for (int i = start; i < end; )
                {
                    char ch = text[i];
                    int tokenEnd = i + 1;
                    byte style;
                    if (ch == '/' && i + 1 < end && text[i + 1] == '/')
                    {
                        tokenEnd = end;
                        style = StyleComment;
                    }
                    else if (ch == '"' || ch == '\'')
                    {
                        while (tokenEnd < end && text[tokenEnd] != ch)
                        {
                            tokenEnd++;
                        }

                        style = tokenEnd < end ? StyleString : StyleStringEol;
                        tokenEnd = Math.Min(end, tokenEnd + 1);
                    }
                    else if (char.IsDigit(ch))
                    {
                        while (tokenEnd < end && (char.IsLetterOrDigit(text[tokenEnd]) || text[tokenEnd] == '.'))
                        {
                            tokenEnd++;
                        }

                        style = StyleNumber;
                    }
                    else if (char.IsLetter(ch) || ch == '_')
                    {
                        while (tokenEnd < end && (char.IsLetterOrDigit(text[tokenEnd]) || text[tokenEnd] == '_'))
                        {
                            tokenEnd++;
                        }

                        string word = text.Substring(i, tokenEnd - i).ToLowerInvariant();
                        style = keywords.Contains(word) ? StyleKeyword : constants.Contains(word) ? StyleConstant : StyleIdentifier;
                        if (openers.Contains(word))
                        {
                            depth++;
                        }
                        else if (closers.Contains(word))
                        {
                            depth = Math.Max(0, depth - 1);
                        }
                    }
                    else
                    {
                        style = char.IsWhiteSpace(ch) ? StyleDefault : StyleOperator;
                    }

                    for (int c = i; c < tokenEnd; c++)
                    {
                        editor.SetStyle(c, style, 0xFF);
                    }

                    i = tokenEnd;
                }

                editor.SetFoldLevel(line, (Scintilla.FoldBase + startDepth) | (depth > startDepth ? Scintilla.FoldHeaderFlag : 0));
            }

            editor.UpdateVisibility();
        }
    }
}
