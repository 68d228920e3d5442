using System;

namespace Configurator.Utils.Icons
{
    /// <summary>
    /// Thrown when icons cannot be exported.
    /// </summary>
    public class IconsExportException : Exception
    {
        /// <summary>
        /// Create new instance of <see cref="IconsExportException"/>
        /// </summary>
        /// <param name="message">An error message from this exception thrown</param>
        public IconsExportException(string message) : base(message) { }

        /// <summary>
        /// Create new instance of <see cref="IconsExportException"/>
        /// </summary>
        /// <param name="message">An error message from this exception thrown</param>
        /// <param name="innerException">An exception that caused this exception</param>
        public IconsExportException(string message, Exception innerException) : base(message, innerException) { }
    }
}
