using System;
using System.IO;

namespace Configurator.Utils
{
    /// <summary>
    /// Represents the exception that is thrown when a command could not be executed
    /// because the utility that represents the command was not found.
    /// </summary>
    class UtilityNotFoundException: FileNotFoundException
    {
        /// <summary>
        /// Initializes a new instance of the UtilityNotFoundException class
        /// with default text.
        /// </summary>
        public UtilityNotFoundException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the UtilityNotFoundException class
        /// with specified file name and inner exception.
        /// </summary>
        /// <param name="fileName">The utility name.</param>
        /// <param name="innerException">The inner exception.</param>
        public UtilityNotFoundException(string fileName, Exception innerException):base("Command could not be executed because utility is not found: " + fileName, fileName, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the UtilityNotFoundException class
        /// with specified System.IO.FileNotFoundException object.
        /// </summary>
        /// <param name="e">The System.IO.FileNotFoundException object.</param>
        public UtilityNotFoundException(FileNotFoundException e) : this(e.FileName, e)
        {
        }
    }
}
