using System;

namespace Configurator.Utils
{
    /// <summary>
    /// Error event data
    /// </summary>
    public class ErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Error description
        /// </summary>
        public string ErrorText { get; set; }

        /// <summary>
        /// Exception that caused the error (may be null)
        /// </summary>
        public Exception Exception { get; set; }
    }
}
