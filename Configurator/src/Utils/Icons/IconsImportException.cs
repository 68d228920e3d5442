using System;
using System.Linq;

namespace Configurator.Utils.Icons
{
    /// <summary>
    /// Thrown when icons cannot be imported.
    /// </summary>
    public class IconsImportException : Exception
    {
        /// <summary>
        /// Create new instance of <see cref="IconsImportException"/>
        /// </summary>
        /// <param name="message">An error message from this exception thrown</param>
        public IconsImportException(string message) : base(message) { }

        /// <summary>
        /// Create new instance of <see cref="IconsImportException"/>
        /// </summary>
        /// <param name="message">An error message from this exception thrown</param>
        /// <param name="innerException">An exception that caused this exception</param>
        public IconsImportException(string message, Exception innerException) : base(message, innerException) { }
    }
}
