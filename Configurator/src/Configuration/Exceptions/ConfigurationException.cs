/*
 * Exception types for configuration errors: ConfigurationException offers the standard message and
 * inner-exception constructors, and InvalidFormOwnerException derives from it, so a handler
 * catching ConfigurationException also catches it.
 */
using System;

namespace Configurator.Configuration.Exceptions
{
    [Serializable]
    public class ConfigurationException : Exception
    {
        public ConfigurationException()
        { }

        public ConfigurationException(string message)
            : base(message)
        { }
        public ConfigurationException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }

    [Serializable]
    public class InvalidFormOwnerException : ConfigurationException
    {
        public InvalidFormOwnerException()
        { }

        public InvalidFormOwnerException(string message)
            : base(message)
        { }
        public InvalidFormOwnerException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }
}
