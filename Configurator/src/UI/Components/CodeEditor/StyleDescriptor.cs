/*
 * Holds one fixed set of text style settings for the code editor: font name and size, bold, italic
 * and underline flags, foreground and background colors, a ScintillaNet StyleCase and visibility.
 * Every value is passed to the constructor and exposed only through getters, so a descriptor
 * cannot change after it is made. Two descriptors are equal when all nine settings match, which
 * lets callers compare styles by content.
 */
using ScintillaNet;
using System.Drawing;

namespace Configurator.UI.Components.CodeEditor
{
    public class StyleDescriptor
    {
        private string _font = null;
        private int _fontSize = 0;
        private bool _bold = false;
        private bool _italic = false;
        private bool _underline = false;
        private Color _foregroundColor;
        private Color _backgroundColor;
        private StyleCase _caseStyle;
        private bool _visible;

        public StyleDescriptor(string font, int fontSize, bool bold, bool italic, bool underline, Color foregroundColor, Color backgroundColor, StyleCase caseStyle, bool visible)
        {
            this._font = font;
            this._fontSize = fontSize;
            this._bold = bold;
            this._italic = italic;
            this._underline = underline;
            this._foregroundColor = foregroundColor;
            this._backgroundColor = backgroundColor;
            this._caseStyle = caseStyle;
            this._visible = visible;
        }

        public string Font
        {
            get
            {
                return _font;
            }
        }

        public int FontSize
        {
            get
            {
                return _fontSize;
            }
        }

        public bool Bold
        {
            get
            {
                return _bold;
            }
        }

        public bool Italic
        {
            get
            {
                return _italic;
            }
        }

        public bool Underline
        {
            get
            {
                return _underline;
            }
        }

        public Color ForegroundColor
        {
            get
            {
                return _foregroundColor;
            }
        }

        public Color BackgroundColor
        {
            get
            {
                return _backgroundColor;
            }
        }

        public StyleCase CaseStyle
        {
            get
            {
                return _caseStyle;
            }
        }

        public bool Visible
        {
            get
            {
                return _visible;
            }
        }

        public override bool Equals(object obj)
        {
            if(obj is StyleDescriptor)
            {
                // Font names are compared with ordinal string equality, so names that differ only
                // in letter case count as different styles.
                return this.BackgroundColor == ((StyleDescriptor)obj).BackgroundColor && this.Bold == ((StyleDescriptor)obj).Bold && this.CaseStyle == ((StyleDescriptor)obj).CaseStyle && this.Font == ((StyleDescriptor)obj).Font && this.FontSize == ((StyleDescriptor)obj).FontSize && this.ForegroundColor == ((StyleDescriptor)obj).ForegroundColor && this.Italic == ((StyleDescriptor)obj).Italic && this.Underline == ((StyleDescriptor)obj).Underline && this.Visible == ((StyleDescriptor)obj).Visible;
            }
            // Here obj is not a StyleDescriptor, so object's reference equality always returns
            // false, null included.
            return base.Equals(obj);
        }
    }
}
