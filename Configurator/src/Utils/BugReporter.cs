using System;
using System.Net;
using System.Reflection;
using System.IO;
using System.Text;

namespace Configurator.Utils
{
    /// <summary>
    /// Posts a bug report as a form to the address in Settings.BugReportUrl and reports the outcome through Success or
    /// Error instead of return values or exceptions.
    /// </summary>
    internal class BugReporter
    {
        private static string _bugReportUrl { get { return Settings.Current.BugReportUrl; } }

        /// <summary>
        /// Occurs when send is sucseed
        /// </summary>
        public event EventHandler<EventArgs> Success;

        /// <summary>
        /// Occurs when error occured
        /// </summary>
        public event EventHandler<ErrorEventArgs> Error;

        /// <summary>
        /// Raises Error event
        /// </summary>
        /// <param name="e">ErrorEventArgs</param>
        protected virtual void OnError(ErrorEventArgs e)
        {
            if (Error != null)
                Error(this, e);
        }
        /// <summary>
        /// Raises Success event
        /// </summary>
        protected virtual void OnSuccess()
        {
            if (Success != null)
                Success(this, EventArgs.Empty);
        }

        public void Send(string name, string email, string message, string errorData = null)
        {
            WebRequest req = WebRequest.Create(_bugReportUrl);
            req.Method = "POST";
            req.ContentType = "application/x-www-form-urlencoded";

            // The values are form-encoded; a null name, email or message is sent empty.
            byte[] args = Encoding.UTF8.GetBytes("name=" + WebUtility.UrlEncode(name)
                                    + "&email=" + WebUtility.UrlEncode(email)
                                    + "&msg=" + WebUtility.UrlEncode(message)
                                    + "&errorData=" + WebUtility.UrlEncode("Configurator Version: " + Assembly.GetExecutingAssembly().GetName().Version.ToString() + "\r\n" + (!String.IsNullOrEmpty(errorData) ? errorData : "")));

            // Must be the byte count of the UTF-8 body, not the string length.
            req.ContentLength = args.Length;

            try
            {
                Stream reqStream = req.GetRequestStream();

                reqStream.Write(args, 0, args.Length);

                reqStream.Close();
            }
            catch (Exception ex)
            {
                OnError(new ErrorEventArgs { ErrorText = "Exception while getting request stream", Exception = ex });
                
                return;
            }


            string response = null;

            try
            {
                // The request is sent by GetResponse; HTTP error statuses throw and take the
                // catch.
                using (WebResponse webResponse = req.GetResponse())
                    response = new StreamReader(webResponse.GetResponseStream()).ReadToEnd();
            }
            catch (Exception ex)
            {
                OnError(new ErrorEventArgs { ErrorText = "Exception while processing responce", Exception = ex });

                return;
            }

            // Success needs a body of exactly "OK"; any other text is passed as the error text,
            // with no exception.
            if (response == "OK")
                OnSuccess();
            else
                OnError(new ErrorEventArgs { ErrorText = response });
        }
    }
}
