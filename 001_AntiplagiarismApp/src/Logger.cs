/*
 * Appends timestamped lines to log.txt, in a folder named after the executing assembly's product
 * name under the user's Personal folder. Every level method funnels into one writer, which creates
 * the folder if it is missing and opens the file in append mode for that single line, so no handle
 * stays open between calls.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace AntiplagiarismApp
{
    static class Logger
    {
        #region Constants

        private const string LOG_FILE_NAME = "log.txt";

        /// <summary>
        /// Slashes in this custom format become the current culture's date separator.
        /// </summary>
        private const string DATE_TIME_FORMAT = "dd/MM/yyyy HH:mm:ss.ffff";

        #endregion

        #region Paths

        /// <summary>
        /// Computed once at type initialization; the paths below depend on this field being
        /// declared first.
        /// </summary>
        private static readonly string LOG_DIRECTORY_NAME = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductName;

        private static readonly string LOG_DIRECTORY_PATH = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), LOG_DIRECTORY_NAME);

        private static readonly string LOG_FILE_PATH = Path.Combine(LOG_DIRECTORY_PATH, LOG_FILE_NAME);

        #endregion

        #region Static Methods

        public static void Info(string message)
        {
            Log(message, EventLogEntryType.Information);
        }

        public static void Warning(string message)
        {
            Log(message, EventLogEntryType.Warning);
        }

        public static void Error(string message)
        {
            Log(message, EventLogEntryType.Error);
        }

        public static void Error(string message, Exception e)
        {
            Log(message, e, EventLogEntryType.Error);
        }

        private static void Log(string message, Exception e, EventLogEntryType entryType)
        {
            // The exception is formatted through ToString, so its type, message and stack trace
            // all reach the line.
            Log(string.Format("{0} : {1}", message, e), entryType);
        }

        private static void Log(string message, EventLogEntryType entryType)
        {
            Directory.CreateDirectory(LOG_DIRECTORY_PATH);

            using (StreamWriter sw = new StreamWriter(LOG_FILE_PATH, true))
            {
                // Each line is the timestamp, two spaces, the entry type name, a colon, two spaces
                // and then the message.
                string logMessage = string.Format("{0}  {1}:  {2}", DateTime.Now.ToString(DATE_TIME_FORMAT), entryType.ToString(), message);
                sw.WriteLine(logMessage);
            }
        }

        #endregion
    }
}
