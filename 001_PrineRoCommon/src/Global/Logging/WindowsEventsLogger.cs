using System.Diagnostics;
using PrineRo.Common.Constants;

namespace PrineRo.Common.Global.Logging
{
    /// <summary>
    /// Writes straight to the Windows Application event log under a fixed event id.
    /// </summary>
    public static class WindowsEventsLogger
    {
        public static void Error(string message, string source = "CALVANIX CONTROLLER")
        {
            WriteEntry(message, source, EventLogEntryType.Error);
        }

        public static void Info(string message, string source = "CALVANIX CONTROLLER")
        {
            WriteEntry(message, source, EventLogEntryType.Information);
        }

        private static void WriteEntry(string message, string source, EventLogEntryType entryType)
        {
            // Checking for and creating an event source needs administrator rights, so without
            // them these calls may throw.
            if (!EventLog.SourceExists(source))
            {
                EventLog.CreateEventSource(source, EventLogConstants.LOG_NAME);
            }

            EventLog.WriteEntry(source, message, entryType, EventLogConstants.EVENT_ID);
        }
    }
}
