/*
 * Checks a remote address for a newer application version, downloads the installer package to the
 * temp folder and starts it with msiexec. CheckForUpdate and DownloadUpdate return at once and do
 * their work on a thread-pool thread, so every event is raised on that thread, not the UI thread.
 * The calls fit together as check, then DownloadUpdate with the URL from the check result, then
 * StartUpdateInstallation after DownloadCompleted. AbortDownload talks to the running loop only
 * through _downloadingAborted.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using Configurator.Configuration;
using Configurator.UI;
using Microsoft.Win32;
using Timer = System.Timers.Timer;

namespace Configurator.Utils
{
    class Updater
    {
        /// <summary>
        /// Read on each use, so a changed Settings.Current.UpdateUrl applies to the next check;
        /// Settings must be loaded or created first.
        /// </summary>
        private static string _updateUrl { get { return Settings.Current.UpdateUrl; } }
        private static readonly string _updateFileName = "ConfiguratorUpdate.msi";

        public event EventHandler<VersionEventArgs> CheckCompleted;
        public event EventHandler<ErrorEventArgs> Error;
        public event EventHandler ProgressChanged;
        public event EventHandler DownloadCompleted;

        protected virtual void OnError(ErrorEventArgs e)
        {
            if (Error != null)
                Error(this, e);
        }

        protected virtual void OnCheckCompleted(VersionEventArgs e)
        {
            if (CheckCompleted != null)
                CheckCompleted(this, e);
        }

        protected virtual void OnProgressChanged()
        {
            if (ProgressChanged != null)
                ProgressChanged(this, EventArgs.Empty);
        }

        protected virtual void OnDownloadCompleted()
        {
            if (DownloadCompleted != null)
                DownloadCompleted(this, EventArgs.Empty);
        }

        public double Progress { get; private set; }

        private bool _downloadingAborted = false;

        public void CheckForUpdate()
        {
            ThreadPool.QueueUserWorkItem(o => CheckForUpdateInternal());
        }

        private void CheckForUpdateInternal()
        {
            Log.LogMessage(Log.Level.Info, "Check for update started");
            string versionString = null;
            string updateUrl = null;
            try
            {
                WebRequest request = WebRequest.Create(_updateUrl);
                WebResponse response = request.GetResponse();
                Stream stream = response.GetResponseStream();
                var reader = new StreamReader(stream);
                string text = reader.ReadToEnd();
                Log.LogMessage(Log.Level.Debug, String.Format("Version string: '{0}'", text));
                string[] versionData = text.Split(';');
                versionString = versionData[0];
                updateUrl = versionData[1];
                Log.LogMessage(Log.Level.Info, "Check for update compleeted");
                // No comparison with AssemblyVersion happens here; subscribers get the raw
                // strings.
                OnCheckCompleted(new VersionEventArgs() {VersionString = versionString, UpdateUrl = updateUrl});
            }
            catch(Exception e)
            {
                Log.LogError(Log.Level.Error, "Error while checking for update", e);
                OnError(new ErrorEventArgs {ErrorText = "Exception while gettion version data from '" + _updateUrl + "'", Exception = e});
            }

        }

        public void AbortDownload()
        {
            _downloadingAborted = true;
        }

        public void DownloadUpdate(string newVersionUrl)
        {
            if (newVersionUrl == null)
                throw new ArgumentNullException();
            // Reset before queuing so an earlier AbortDownload does not cancel this new download.
            _downloadingAborted = false;
            ThreadPool.QueueUserWorkItem(o=> DownloadUpdateInternal(newVersionUrl));
        }

        private void DownloadUpdateInternal(string newVersionUrl)
        {
            HttpWebResponse httpWebResponse = null;
            Stream stream = null;
            try
            {
                
                // A failed request raises Error and returns before any file is created.
                httpWebResponse = (HttpWebResponse) HttpWebRequest.Create(newVersionUrl).GetResponse();
                stream = httpWebResponse.GetResponseStream();
            }
            catch (Exception e)
            {
                OnError(new ErrorEventArgs() { ErrorText = "Error while requesting update", Exception = e });
                return;
            }
            FileStream fs = null;
            try
            {
                // FileMode.Create overwrites any package left by an earlier download.
                fs = new FileStream(System.IO.Path.Combine(System.IO.Path.GetTempPath(), _updateFileName), FileMode.Create, FileAccess.ReadWrite);
                double fileLength = httpWebResponse.ContentLength;
                double recievedLength = 0;
                var buffer = new byte[1024];
                while (true)
                {
                    // Checked once per 1 KB block, so an abort takes effect after at most one more
                    // read; it returns without raising DownloadCompleted or Error.
                    if (_downloadingAborted)
                    {
                        stream.Close();
                        fs.Close();
                        return;
                    }
                    int readed = stream.Read(buffer, 0, buffer.Length);
                    recievedLength += readed;
                    // Percent of ContentLength: after 512000 of 1024000 bytes Progress is 50. The
                    // final zero-byte read also raises ProgressChanged.
                    Progress = (recievedLength / fileLength) * 100;
                    OnProgressChanged();
                    if (readed > 0)
                        fs.Write(buffer, 0, readed);
                    else
                        break;
                }
            }
            catch (Exception e)
            {
                OnError(new ErrorEventArgs() { ErrorText = "Error while downloading update", Exception = e });
                return;
            }
            finally
            {
                // Runs on every exit from the try, including the abort return and the error path.
                if (stream != null)
                    stream.Close();
                if(fs != null)
                    fs.Close();
            }
            // Reached only when the loop ends with a zero-byte read.
            OnDownloadCompleted();
        }

        public void StartUpdateInstallation()
        {
            string filePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), _updateFileName);
            // Does nothing when no downloaded package exists; the installer runs as a separate
            // process that is not waited for.
            if (File.Exists(filePath))
            {
                new Process
                    {
                        StartInfo = new ProcessStartInfo()
                        {
                            Arguments = "/i \"" + filePath + "\"",
                            FileName = "msiexec.exe",
                            UseShellExecute = false
                        }
                    }.Start();
            }
        }

 
        public static Version AssemblyVersion
        {
            get
            {
              return  Assembly.GetExecutingAssembly().GetName().Version;
            }
        }
    }
}
