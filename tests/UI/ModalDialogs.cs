using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Tests.UI
{
    /// <summary>
    /// Answers the modal dialogs that a window opens while a test drives it: each dialog that
    /// appears over the window gets the next queued answer.
    /// </summary>
    sealed class ModalDialogs : IDisposable
    {
        readonly Queue<Action<Form>> _answers = new Queue<Action<Form>>();
        readonly Timer _timer = new Timer { Interval = 50 };
        readonly Form _window;
        Form _answered;

        public ModalDialogs(Form window)
        {
            _window = window;
            _timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f != _window && f.Visible);
                if (dialog != null && dialog != _answered && _answers.Count > 0)
                {
                    _answered = dialog;
                    _answers.Dequeue()(dialog);
                }
            };
            _timer.Start();
        }

        public void Answer(Action<Form> answer)
        {
            _answers.Enqueue(answer);
        }

        Exception _failure;

        /// <summary>
        /// Runs the steps inside the window's message loop; a failure closes the window and is
        /// thrown again by ThrowIfFailed.
        /// </summary>
        public void Run(Form window, Action steps)
        {
            try
            {
                steps();
            }
            catch (Exception e)
            {
                _failure = e;
                window.DialogResult = DialogResult.Abort;
            }
        }

        public void ThrowIfFailed()
        {
            if (_failure != null)
                throw new Exception("The window's steps failed", _failure);
        }

        public static void Click(Form form, string buttonName)
        {
            ((Button)form.Controls.Find(buttonName, true)[0]).PerformClick();
        }

        /// <summary>
        /// Holds Shift down or lets it go, as Control.ModifierKeys reads it under Mono's X11
        /// driver (which sets it from real key events only).
        /// </summary>
        public static void HoldShift(bool down)
        {
            object keyboard = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11")
                .GetField("Keyboard", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var keys = (byte[])keyboard.GetType().GetField("key_state_table", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(keyboard);
            keys[(int)Keys.ShiftKey] = down ? (byte)0x80 : (byte)0;
        }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }
}
