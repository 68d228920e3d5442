/*
 * Marks a folder as in use by holding its .lock file open with no sharing; IsLocked probes a
 * folder by trying to open that file exclusively.
 */
using System.IO;
using System.Windows.Forms;

namespace Configurator.Utils
{
    class FileLock
    {
        public static readonly string FileName = ".lock";

        private FileStream _fileStream;
        private string _directoryPath;

        public FileLock(string directoryPath)
        {
            _directoryPath = directoryPath;
        }

        public void Lock()
        {
            // Relocking releases the previous handle first, since FileMode.Create with
            // FileShare.None would fail against it.
            if(_fileStream != null)
                Unlock();

            _fileStream = new FileStream(Path.Combine(_directoryPath, FileName), FileMode.Create, FileAccess.ReadWrite, FileShare.None);
        }

        public void Unlock()
        {
            if (_fileStream != null)
            {
                _fileStream.Close();
                _fileStream = null;
            }
        }

        public static bool IsLocked(string folder)
        {
            try
            {
                using (FileStream stream = File.Open(Path.Combine(folder, FileName), FileMode.Open, FileAccess.Read, FileShare.None))
                {}
            }
            catch (IOException e)
            {
                int code = System.Runtime.InteropServices.Marshal.GetHRForException(e) & 0xFFFF;
                // Win32 errors 32 and 33 are sharing and lock violations; a missing file (code 2)
                // or folder (code 3) counts as unlocked.
                return code == 32 || code == 33;
            }
            return false;
        }
    }
}
