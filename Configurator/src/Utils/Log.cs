/*
 * Writes messages and errors through NLog, naming each logger after the first class on the call
 * stack outside Log, and reads the log files back for bug reports. Both public logging methods
 * swallow every exception, so logging never breaks the caller. The files live in a Logs folder
 * under the local application data folder.
 */
using System;
using System.IO;

using NLog;

namespace Configurator.Utils
{
    /// <summary>
    /// Class for file logging
    /// </summary>
    static class Log
    {
        /// <summary>
        /// These names are combined with the local application data folder; GetErrorReportInfo
        /// reads the secondary file in preference to the primary one.
        /// </summary>
        private static readonly string LogDirectioryName = "Logs";
        private static readonly string LogPrimaryFileName = "log.txt";
        private static readonly string LogSecondaryFileName = "archive0.txt";

        /// <summary>
        /// Record levels
        /// </summary>
        public enum Level
        {
            Debug,
            Info,
            Warn,
            Error,
            Fatal
        }

        /// <summary>
        /// Gets class name which called Log method
        /// </summary>        
        /// <returns>Class name</returns>
        private static string GetCallerClassName()
        {
            System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();

            // Frames are walked from the innermost outward, so the first type that is not Log is
            // the class that called into it; if every frame is Log, Log's own name is used.
            foreach (System.Diagnostics.StackFrame sf in st.GetFrames())
            {
                Type type = sf.GetMethod().ReflectedType;

                if (type != typeof(Log))
                    return type.FullName;
            }

            return typeof(Log).FullName;
        }

        /// <summary>
        /// Converts Log logLevel to NLog LogLevel
        /// </summary>
        /// <param name="level">Log logLevel</param>
        /// <returns>NLog LogLevel</returns>
        private static LogLevel GetNLogLevel(Level level)
        {
            // Each Level maps one-to-one onto the NLog level of the same name; any other value,
            // such as a cast integer, throws and is then swallowed by the calling log method.
            switch (level)
            {
                case Level.Debug:
                    return LogLevel.Debug;

                case Level.Info:
                    return LogLevel.Info;

                case Level.Warn:
                    return LogLevel.Warn;

                case Level.Error:
                    return LogLevel.Error;

                case Level.Fatal:
                    return LogLevel.Fatal;

                default:
                    throw new ArgumentException("Unknown log level");
            }
        }

        private static string LogDirectory
        {
            get
            {
                return Path.Combine(Settings.LocalApplicationDataFolder, LogDirectioryName);
            }
        }

        public static string LogPrimaryFilePath
        {
            get
            {
                return Path.Combine(LogDirectory, LogPrimaryFileName);
            }
        }

        private static string GetLogTextOrNull(string fileName)
        {
            try
            {
                using (StreamReader reader = new StreamReader(Path.Combine(LogDirectory, fileName)))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (FileNotFoundException)
            { 
                // Only a missing file maps to null; GetErrorReportInfo uses that null to fall back
                // to the next file.
                return null;
            }
        }
        #region Public Log methods

        /// <summary>
        /// Write message to log file
        /// </summary>
        /// <param name="level">Message log logLevel</param>
        /// <param name="message">Message</param>
        public static void LogMessage(Level level, string message)
        {
            try
            {
                Logger currentLogger = LogManager.GetLogger(GetCallerClassName());
                currentLogger.Log(GetNLogLevel(level), message);
            }
            catch
            {
               // Don't write anything
            }
        }

        private class UnknownErrorException : Exception
        {
            /// <summary>
            /// The message shows the value and its type, so errorData 5 gives Error data = "5",
            /// error data type = "System.Int32"; null leaves both empty.
            /// </summary>
            public UnknownErrorException(object errorData) : base(string.Format("Error data = \"{0}\", error data type = \"{1}\"", errorData, errorData == null ? null : errorData.GetType()))
            {}
        }

        /// <summary>
        /// Logs error
        /// </summary>
        /// <param name="level">Error logLevel</param>
        /// <param name="message">Error message</param>
        /// <param name="errorData">Error data (may be null)</param>
         public static void LogError(Level level, string message, object errorData)
         {
             try
             {
                 Logger currentLogger = LogManager.GetLogger(GetCallerClassName());

                 // NLog needs an Exception here, so any other error object is wrapped to keep its
                 // value in the log.
                 Exception exception = errorData as Exception;

                 if (exception == null)
                     exception = new UnknownErrorException(errorData);

                 currentLogger.LogException(GetNLogLevel(level), message, exception);
             }
             catch
             {
                 // Don't write anything
             }
         }
        #endregion Public Log methods

         /// <summary>
         /// Returns text to be sent to bug report system
         /// </summary>
         /// <returns>txt</returns>
         public static string GetErrorReportInfo()
         {
             // Prefers archive0.txt, then log.txt, and returns an empty string when neither
             // exists.
             string log = GetLogTextOrNull(LogSecondaryFileName);

             if (log == null)
                 log = GetLogTextOrNull(LogPrimaryFileName) ?? "";

             return log;
         }
    }
}
