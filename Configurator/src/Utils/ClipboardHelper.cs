/*
 * Wraps the Windows Forms clipboard calls so that a busy clipboard does not throw into callers.
 * Each wrapper first spins until no window holds the clipboard open or CopyTimeOut milliseconds
 * have passed, then makes the call either way. An ExternalException becomes an error message on
 * MainForm.Current, and readers then fall back to false, null or an empty string. The P/Invoke
 * helpers find which process holds the clipboard, so a failed copy can be logged with its owner.
 */
using System;
using System.Windows.Forms;
using System.Web.UI;
using System.Xml.Xsl;
using System.Xml.XPath;
using ICSharpCode.SharpZipLib.Zip;
using Configurator.UI.Forms;
using System.Runtime.InteropServices;


namespace Configurator.Utils
{
    public class ClipboardHelper
    {
        #region P/Invoke

        /// <summary>
        /// When this runs out the clipboard call is still attempted and may fail with
        /// ExternalException.
        /// </summary>
        private const int CopyTimeOut = 10; // 10 ms to wait till clipboard is available for copying.

        /// <summary>
        /// Returns the handle of the window that currently has the clipboard open, or IntPtr.Zero
        /// when none does; every wait loop polls it.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr GetOpenClipboardWindow();

        /// <summary>
        /// Returns the thread id of the window's creator and writes its process id to
        /// lpdwProcessId.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

        /// <summary>
        /// Logs only when some window has the clipboard open; the process is found from the
        /// window's PID and named by the file of its first module.
        /// </summary>
        public static void LogCurrentBufferOwner()
        {
            IntPtr hWnd = GetOpenClipboardWindow();

            if (hWnd != IntPtr.Zero)
            {
                uint pid;
                uint tid = GetWindowThreadProcessId(hWnd, out pid);
                Log.LogMessage(Log.Level.Error, String.Format("Process with hWnd {0}, PID {1} ({1:x}), TID {2} ({2:x}), name {3} owns the clipboard",
                    hWnd, pid, tid, System.Diagnostics.Process.GetProcessById((int)pid).Modules[0].FileName));
            }
        }
        #endregion

        /// <summary>
        /// Clears the clipboard first (with its own wait), then waits again before placing the
        /// data. SetDataObject is asked to keep the data after the application exits and to retry
        /// 10 times, 5 ms apart; if that still fails, the owner is logged and the user is told.
        /// </summary>
        public static void CopyDataToClipboard(object data)
        {
            DateTime copyStartTime = DateTime.Now;

            Clear();

            do
            {
                // Leaves as soon as no window holds the clipboard; otherwise it keeps polling
                // until the time limit, so a holder that never lets go costs about 10 ms.
                if (GetOpenClipboardWindow() == IntPtr.Zero) break;

                TimeSpan passedTime = DateTime.Now - copyStartTime;
                if (passedTime.TotalMilliseconds >= CopyTimeOut) break;
            } while (true);

            try
            {
                Clipboard.SetDataObject(data, true, 10, 5);
            }
            catch (ExternalException error)
            {
                LogCurrentBufferOwner();
                Log.LogError(Log.Level.Error, "Copy failed", error);
                MainForm.Current.AddMessage(InfoWindowForm.MessageType.SRError, null, Program.Language["DEF_CopyFailed"]);
            }
        }
        public static bool ContainsText()
        {
            try
            {
                // Unlike the other readers this does not wait: if another window holds the
                // clipboard open it reports false at once.
                return GetOpenClipboardWindow() == IntPtr.Zero ? Clipboard.ContainsText() : false;
            }
            catch (ExternalException)
            {
                MainForm.Current.AddMessage(InfoWindowForm.MessageType.SRError, null, Program.Language["ErrorMsgClipboardIsBusy"]);
            }

            return false;
        }
        public static bool ContainsData(string format)
        {
            DateTime copyStartTime = DateTime.Now;

            do
            {
                if (GetOpenClipboardWindow() == IntPtr.Zero) break;

                TimeSpan passedTime = DateTime.Now - copyStartTime;
                if (passedTime.TotalMilliseconds >= CopyTimeOut) break;
            } while (true);

            try
            {
                return Clipboard.ContainsData(format);
            }
            catch (ExternalException)
            {
                MainForm.Current.AddMessage(InfoWindowForm.MessageType.SRError, null, Program.Language["ErrorMsgClipboardIsBusy"]);
            }

            return false;
        }
        /// <summary>
        /// Also used by CopyDataToClipboard before each copy.
        /// </summary>
        public static void Clear()
        {
            DateTime copyStartTime = DateTime.Now;

            do
            {
                if (GetOpenClipboardWindow() == IntPtr.Zero) break;

                TimeSpan passedTime = DateTime.Now - copyStartTime;
                if (passedTime.TotalMilliseconds >= CopyTimeOut) break;
            } while (true);

            try
            {
                Clipboard.Clear();
            }
            catch (ExternalException)
            {
                MainForm.Current.AddMessage(InfoWindowForm.MessageType.SRError, null, Program.Language["ErrorMsgClipboardIsBusy"]);
            }
        }
        public static void SetText(string text)
        {
            DateTime copyStartTime = DateTime.Now;

            do
            {
                if (GetOpenClipboardWindow() == IntPtr.Zero) break;

                TimeSpan passedTime = DateTime.Now - copyStartTime;
                if (passedTime.TotalMilliseconds >= CopyTimeOut) break;
            } while (true);

            try
            {
                Clipboard.SetText(text);
            }
            catch (ExternalException)
            {
                MainForm.Current.AddMessage(InfoWindowForm.MessageType.SRError, null, Program.Language["ErrorMsgClipboardIsBusy"]);
            }
        }
        public static void SetText(string text, TextDataFormat format)
        {
            DateTime copyStartTime = DateTime.Now;

            do
            {
                if (GetOpenClipboardWindow() == IntPtr.Zero) break;

                TimeSpan passedTime = DateTime.Now - copyStartTime;
                if (passedTime.TotalMilliseconds >= CopyTimeOut) break;
            } while (true);

            try
            {
                Clipboard.SetText(text, format);
            }
            catch (ExternalException)
            {
                MainForm.Current.AddMessage(InfoWindowForm.MessageType.SRError, null, Program.Language["ErrorMsgClipboardIsBusy"]);
            }
        }
        public static IDataObject GetDataObject()
        {
            DateTime copyStartTime = DateTime.Now;

            do
            {
                if (GetOpenClipboardWindow() == IntPtr.Zero) break;

                TimeSpan passedTime = DateTime.Now - copyStartTime;
                if (passedTime.TotalMilliseconds >= CopyTimeOut) break;
            } while (true);

            try
            {
                // On failure null is returned, so callers must check before reading formats.
                return Clipboard.GetDataObject();
            }
            catch (ExternalException)
            {
                MainForm.Current.AddMessage(InfoWindowForm.MessageType.SRError, null, Program.Language["ErrorMsgClipboardIsBusy"]);
            }

            return null;
        }
        public static string GetText()
        {
            DateTime copyStartTime = DateTime.Now;

            do
            {
                if (GetOpenClipboardWindow() == IntPtr.Zero) break;

                TimeSpan passedTime = DateTime.Now - copyStartTime;
                if (passedTime.TotalMilliseconds >= CopyTimeOut) break;
            } while (true);

            try
            {
                return Clipboard.GetText();
            }
            catch (ExternalException)
            {
                MainForm.Current.AddMessage(InfoWindowForm.MessageType.SRError, null, Program.Language["ErrorMsgClipboardIsBusy"]);
            }

            // A failed read yields String.Empty, which looks the same as an empty clipboard.
            return String.Empty;
        }
    }
}
