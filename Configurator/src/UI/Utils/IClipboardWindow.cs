/*
 * Internal clipboard contract with copy, cut and paste actions, each having a Can flag and a
 * matching change event.
 */
using System;

namespace Configurator.UI.Utils
{
    internal interface IClipboardWindow
    {
        bool CanCopy { get; }

        bool CanPaste { get; }

        bool CanCut { get; }

        event EventHandler CanCopyChanged;

        event EventHandler CanPasteChanged;

        event EventHandler CanCutChanged;

        void Copy();

        void Cut();

        void Paste();
    }
}
