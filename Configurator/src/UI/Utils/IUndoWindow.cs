/*
 * Internal undo and redo contract, with availability flags and events that announce changes to
 * them.
 */
using System;

namespace Configurator.UI.Utils
{
    internal interface IUndoWindow
    {
        event EventHandler CanUndoChanged;

        event EventHandler CanRedoChanged;

        bool CanUndo { get; }

        bool CanRedo { get; }

        void Undo();

        void Redo();
    }
}
