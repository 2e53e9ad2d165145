/*
 * Writes messages to the Windows event log under a fixed source name in the "Applications" log;
 * the three public methods differ only in entry type.
 */
using System.Diagnostics;

namespace BusinessLayers
{
    internal static class Logger
    {
        private const string LOGGER_SOURCE_NAME = "Antyplagiat";
        private const string APPLICATIONS_LOG_NAME = "Applications";

        public static void LogInfo(string message)
        {
            Log(message, EventLogEntryType.Information);
        }

        public static void LogWarning(string message)
        {
            Log(message, EventLogEntryType.Warning);
        }

        public static void LogError(string message)
        {
            Log(message, EventLogEntryType.Error);
        }

        private static void Log(string message, EventLogEntryType entryType)
        {
            // Registers the source the first time it is missing, so WriteEntry can then write
            // under that name.
            if (!EventLog.SourceExists(LOGGER_SOURCE_NAME))
            {
                EventLog.CreateEventSource(LOGGER_SOURCE_NAME, APPLICATIONS_LOG_NAME);
            }

            EventLog.WriteEntry(LOGGER_SOURCE_NAME, message, entryType);
        }
    }
}
