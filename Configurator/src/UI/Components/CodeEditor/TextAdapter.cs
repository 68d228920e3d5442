using System;
using ScintillaNet;

namespace Configurator.UI.Components.CodeEditor
{
    /// <summary>
    /// Maps the editor's byte positions (the document encoded with the editor's Encoding) to
    /// indices into its .NET string, and back.
    /// </summary>
    internal class TextAdapter
    {
        private readonly Scintilla _editor;

        public TextAdapter(Scintilla editor)
        {
            _editor = editor;
        }

        public int ByteToCharIndex(int byteIndex)
        {
            byte[] bytes = _editor.Encoding.GetBytes(_editor.Text);
            return _editor.Encoding.GetCharCount(bytes, 0, Math.Max(0, Math.Min(byteIndex, bytes.Length)));
        }

        public int CharToByteIndex(int charIndex)
        {
            string text = _editor.Text;
            return _editor.Encoding.GetByteCount(text.Substring(0, Math.Max(0, Math.Min(charIndex, text.Length))));
        }
    }
}
