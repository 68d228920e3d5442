/*
 * Keeps undo and redo history as two stacks of commands, with null entries as markers that split
 * them into groups undone or redone together. Callers push inverse commands with AddUndoAction and
 * close a group with Commit. Undo runs the top group and moves each command's returned inverse to
 * the redo stack, and Redo does the reverse. Every setup path puts a null at the bottom of the
 * undo stack, which stops the Undo and Rollback loops.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Configurator.Configuration.Components.DesignEditor.UndoUtils
{

	[Serializable]
    class UndoManager
    {
        Stack _StackUndo;
        Stack _StackRedo;
        /// <summary>
        /// These flags cache the last reported state, so FireUndoRedoEvents raises events only when
        /// availability flips.
        /// </summary>
        bool _CanUndo;
        bool _CanRedo;

        public event EventHandler CanUndoChanged;
        public event EventHandler CanRedoChanged;

        public UndoManager(int stackCapacity)
        {
            this.SetSize(stackCapacity);
        }

        public UndoManager()
        {
            _StackUndo = new Stack();
            _StackUndo.Push(null);
            _StackRedo = new Stack();
        }

        public void AddUndoAction(ICommand cmd)
        {
            // A new action makes the undone ones unreachable, so they can no longer be redone.
            _StackRedo.Clear();
            _StackUndo.Push(cmd);
            FireUndoRedoEvents();
        }

        public List<ICommand> Undo()
        {
            List<ICommand> doneCommands = new List<ICommand>();
            // Fewer than 2 entries means only the bottom marker is left.
            if (_StackUndo.Count < 2) return doneCommands;

            // A committed group has a marker on top; dropping it lets the loop start at the
            // group's last command.
            if (_StackUndo.Peek() == null) _StackUndo.Pop();
            // This marker opens the group on the redo stack and later stops Redo's loop.
            _StackRedo.Push(null);

            while (_StackUndo.Peek() != null) {
                var command = _StackUndo.Pop() as ICommand;
                doneCommands.Add(command);
                // Trace: undo stack [null, A, B, null] loses its top marker, runs B then A, and
                // leaves redo as [null, B', A'] with undo back to [null].
                ICommand inverse = command.Do();
                _StackRedo.Push(inverse);
            }
            FireUndoRedoEvents();
            return doneCommands;
        }

        void FireUndoRedoEvents()
        {
            if (!_CanUndo &&
                _StackUndo.Count > 1)
            {
                _CanUndo = true;
                if (this.CanUndoChanged != null) {
                    this.CanUndoChanged(this, EventArgs.Empty);
                }
            }
            else if (_CanUndo &&
                 _StackUndo.Count <= 1)
            {
                _CanUndo = false;
                if (this.CanUndoChanged != null) {
                    this.CanUndoChanged(this, EventArgs.Empty);
                }
            }
            if (!_CanRedo &&
                 _StackRedo.Count > 1)
            {
                _CanRedo = true;
                if (this.CanRedoChanged != null) {
                    this.CanRedoChanged(this, EventArgs.Empty);
                }
            }
            else if (_CanRedo &&
                 _StackRedo.Count <= 1)
            {
                _CanRedo = false;
                if (this.CanRedoChanged != null) {
                    this.CanRedoChanged(this, EventArgs.Empty);
                }
            }
        }

        public bool CanUndo {
            // A single entry is only the bottom marker.
            get { return _StackUndo.Count > 1; }
        }

        public List<ICommand> Redo()
        {
            List<ICommand> redoCommands = new List<ICommand>();

            if (_StackRedo.Count == 0) return redoCommands;

            // Puts a marker under the redone group on the undo stack, where Rollback stops.
            if (_StackUndo.Peek() != null) _StackUndo.Push(null);

            while (_StackRedo.Peek() != null)
            {
                var inverse = _StackRedo.Pop() as ICommand;
                redoCommands.Add(inverse);
                ICommand command = inverse.Do();

                if (command == null)
                {
                    // If an inverse returns no command, Rollback undoes what this call already
                    // redid and an empty list is returned.
                    this.Rollback();
                    return new List<ICommand>();
                }

                _StackUndo.Push(command);
            }
            // Drops the group's redo marker and closes the group on the undo stack; continuing the
            // trace under Undo, redo leaves undo as [null, A'', B'', null].
            _StackRedo.Pop();
            _StackUndo.Push(null);

            FireUndoRedoEvents();
            return redoCommands;
        }

        public bool CanRedo {
            // A redo group needs its marker plus at least one command.
            get { return _StackRedo.Count > 1; }
        }

        public void Commit()
        {
            // Nothing is pushed when the top is already a marker, so empty groups are not created.
            if (_StackUndo.Peek() != null) _StackUndo.Push(null);
        }

        public void Rollback()
        {
            // Runs the open group's commands down to the nearest marker and discards their
            // inverses.
            while (_StackUndo.Peek() != null)
            {
                var command = _StackUndo.Pop() as ICommand;
                command.Do();
            }
            FireUndoRedoEvents();
        }

        public void SetSize(int stackCapacity)
        {
            // Capacity is only the stacks' initial size; both stacks are replaced, history is lost
            // and no event is raised.
            _StackUndo = new Stack(stackCapacity);
            _StackUndo.Push(null);
            _StackRedo = new Stack(stackCapacity);
        }

        public void Reset()
        {
            // Clears both histories back to the bottom marker and reports the change.
            _StackUndo.Clear();
            _StackUndo.Push(null);
            _StackRedo.Clear();
            this.FireUndoRedoEvents();
        }
    }
}
