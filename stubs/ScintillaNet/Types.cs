// Stand-in for the helper types of the ScintillaNet 2.x editor control (Selection, Range, Lexing, Margins, Caret, Styles, Lines, events).
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ScintillaNet
{
    public interface INativeScintilla
    {
        int GetFirstVisibleLine();
    }

    public enum LexerType
    {
        Container = 0,
        Null = 1
    }

    public enum StyleCase
    {
        Mixed = 0,
        Upper = 1,
        Lower = 2
    }

    /// <summary>One text change: Position and Length in bytes, Text as inserted or deleted.</summary>
    public class TextModifiedEventArgs : EventArgs
    {
        public TextModifiedEventArgs(int position, int length, string text, bool isUserChange)
        {
            Position = position;
            Length = length;
            Text = text;
            IsUserChange = isUserChange;
        }

        public int Position { get; private set; }
        public int Length { get; private set; }
        public string Text { get; private set; }
        public bool IsUserChange { get; private set; }
    }

    public class Style
    {
        public Style()
        {
            Font = new Font(FontFamily.GenericMonospace, 10f);
            ForeColor = Color.Black;
            BackColor = SystemColors.Window;
            Visible = true;
        }

        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public StyleCase Case { get; set; }
        public bool Visible { get; set; }

        internal void CopyFrom(Style other)
        {
            Font = other.Font;
            ForeColor = other.ForeColor;
            BackColor = other.BackColor;
            Case = other.Case;
            Visible = other.Visible;
        }
    }

    public class StyleCollection
    {
        public const int Default = 32, LineNumber = 33, BraceLight = 34, BraceBad = 35, ControlChar = 36, IndentGuide = 37, CallTip = 38;

        private readonly Style[] _styles = new Style[256];

        internal StyleCollection()
        {
            for (int i = 0; i < _styles.Length; i++)
            {
                _styles[i] = new Style();
            }
        }

        public Style this[int index] => _styles[index & 0xFF];

        public Style DefaultStyle { get => _styles[Default]; set => _styles[Default].CopyFrom(value); }
        public Style LineNumberStyle => _styles[LineNumber];
        public Style BraceLightStyle => _styles[BraceLight];
        public Style BraceBadStyle => _styles[BraceBad];
        public Style ControlCharStyle => _styles[ControlChar];
        public Style IndentGuideStyle => _styles[IndentGuide];
        public Style CallTipStyle { get => _styles[CallTip]; set => _styles[CallTip].CopyFrom(value); }
    }

    public class Margin
    {
        private readonly Scintilla _owner;
        private int _width;

        internal Margin(Scintilla owner, int width)
        {
            _owner = owner;
            _width = width;
        }

        public int Width { get => _width; set { _width = Math.Max(0, value); _owner.Invalidate(); } }
        public bool IsClickable { get; set; }
        public bool IsFoldMargin { get; set; }
        public bool IsMarkerMargin { get; set; }
        /// <summary>Marker number a click in this margin toggles on the clicked line; -1 for none.</summary>
        public int AutoToggleMarkerNumber { get; set; } = -1;
    }

    public class MarginCollection
    {
        internal MarginCollection(Scintilla owner)
        {
            Margin0 = new Margin(owner, 0);
            Margin1 = new Margin(owner, 16) { IsMarkerMargin = true };
            Margin2 = new Margin(owner, 0);
        }

        public Margin Margin0 { get; }
        public Margin Margin1 { get; }
        public Margin Margin2 { get; }

        internal IEnumerable<Margin> All => new[] { Margin0, Margin1, Margin2 };
    }

    public class CallTip
    {
        public Color BackColor { get; set; } = SystemColors.Info;
        public Color ForeColor { get; set; } = SystemColors.InfoText;
    }

    public class Lexing
    {
        private readonly Scintilla _owner;
        internal readonly string[] Keywords = new string[9];

        internal Lexing(Scintilla owner)
        {
            _owner = owner;
        }

        public LexerType Lexer { get; set; } = LexerType.Null;

        public void SetKeywords(int keywordSet, string list)
        {
            Keywords[keywordSet] = list ?? string.Empty;
        }

        /// <summary>Styles the whole document; with the container lexer the host that took over the window (ContainerLexer) does it.</summary>
        public void Colorize()
        {
            // In this stub Colorize does no styling of its own: it only calls the host's
            // ContainerLexer delegate when the lexer is Container, and does nothing for the Null
            // lexer. The real control instead asks the native Scintilla to colourise the document
            // with its current lexer.
            if (Lexer == LexerType.Container && _owner.ContainerLexer != null)
            {
                _owner.ContainerLexer(_owner);
            }
        }
    }

    /// <summary>A byte range of the document.</summary>
    public class Range
    {
        private readonly Scintilla _owner;

        internal Range(Scintilla owner, int start, int end)
        {
            _owner = owner;
            Start = start;
            End = end;
        }

        public int Start { get; }
        public int End { get; }

        public string Text
        {
            get => _owner.GetTextRangeBytes(Start, End);
            set => _owner.ReplaceBytes(Start, End, value ?? string.Empty);
        }
    }

    /// <summary>The main selection, in byte positions.</summary>
    public class Selection
    {
        private readonly Scintilla _owner;

        internal Selection(Scintilla owner)
        {
            _owner = owner;
        }

        public int Start
        {
            get => Math.Min(_owner.AnchorBytes, _owner.CaretBytes);
            set => _owner.SetSelectionBytes(Math.Max(value, End), value);
        }

        public int End
        {
            get => Math.Max(_owner.AnchorBytes, _owner.CaretBytes);
            set => _owner.SetSelectionBytes(value, Math.Min(Start, value));
        }

        public int Length
        {
            get => End - Start;
            set => _owner.SetSelectionBytes(Start + Math.Max(0, value), Start);
        }

        public Range Range => new Range(_owner, Start, End);
    }

    public class CaretInfo
    {
        private readonly Scintilla _owner;

        internal CaretInfo(Scintilla owner)
        {
            _owner = owner;
        }

        public int Position { get => _owner.CaretBytes; set => _owner.SetSelectionBytes(value, value); }
        public int LineNumber => _owner.LineFromChar(_owner.CaretChar);
    }

    public class Line
    {
        private readonly Scintilla _owner;

        internal Line(Scintilla owner, int number)
        {
            _owner = owner;
            Number = number;
        }

        public int Number { get; }
        /// <summary>The line's text with its line end.</summary>
        public string Text => _owner.LineText(Number);
    }

    public class LineCollection
    {
        private readonly Scintilla _owner;

        internal LineCollection(Scintilla owner)
        {
            _owner = owner;
        }

        public Line this[int index] => index >= 0 && index < _owner.LineCount ? new Line(_owner, index) : null;
        public int Count => _owner.LineCount;
    }
}
