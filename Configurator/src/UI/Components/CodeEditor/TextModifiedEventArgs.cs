/*
 * Carries the position, length and kind of a text change in the code editor, for handlers of a
 * text-modified event.
 */
using System;

namespace Configurator.UI.Components.CodeEditor
{
    public class TextModifiedEventArgs : EventArgs
    {
        public TextModifiedEventArgs(int position, int length, TextModificationType modificationType)
        {
            this.Position = position;
            this.Length = length;
            this.ModificationType = modificationType;
        }

        /// <summary>
        /// All three properties have public setters, so a handler can change them after
        /// construction.
        /// </summary>
        public int Position
        {
            get;
            set;
        }

        public int Length
        {
            get;
            set;
        }

        public TextModificationType ModificationType
        {
            get;
            set;
        }
    }
}
