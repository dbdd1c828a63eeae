using System.Linq;
using System;
using PrineRo.Common.Constants;

namespace PrineRo.Common.Extensions
{
    public static class AutomationElementHelper
    {
        private static readonly int _sapFrameworkHashCode;
        private const string SAP_LOGON = "saplogon";
        private static readonly int _currentProcessId;

        static AutomationElementHelper()
        {
	        // Captured once, since the current process id does not change.
	        _currentProcessId = System.Diagnostics.Process.GetCurrentProcess().Id;
            // Computed once. Frameworks are compared by this hash, and a null FrameworkId maps to
            // 0.
            _sapFrameworkHashCode = AutomationPropertyConstants.SAPFramework.GetHashCode();
        }

        public static bool IsSapFramework(this IAutomationElement element)
        {
            return (element.FrameworkId?.GetHashCode() ?? 0) == _sapFrameworkHashCode;
        }

        public static bool IsCurrentProcess(this IAutomationElement element)
        {
            // A null element compares as process id 0.
            return (element?.ProcessId ?? 0) == _currentProcessId;
        }

        public static bool IsSapProcess(this IAutomationElement element)
        {
            // 0 means no saplogon process is running, and then the result is always false.
            var id = GetSapProcessId();
            return id != 0 && id == element?.ProcessId;
        }

        public static bool IsSapStarted()
        {
            return System.Diagnostics.Process.GetProcessesByName(SAP_LOGON).Any();
        }

        public static bool IsSapProcess(System.Diagnostics.Process process)
        {
            if (process.ProcessName.Equals(SAP_LOGON, StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }
            return false;
        }

        private static int GetSapProcessId()
        {
            // FirstOrDefault gives 0 when no process matches. When several run, only the first one
            // listed is used.
            return TryGetProcessId(SAP_LOGON).FirstOrDefault();
        }

        private static System.Collections.Generic.List<int> TryGetProcessId(string processName)
        {
            var processIds = new System.Collections.Generic.List<int>();
            System.Diagnostics.Process[] processes = null;
            try
            {
                // Only the ids are kept. The Process objects are disposed in finally, even if
                // reading an id throws.
                processes = System.Diagnostics.Process.GetProcessesByName(processName);
                processIds.AddRange(processes.Select(a => a.Id));
            }
            finally
            {
                processes?.ForEach(a => a.Dispose());
            }
            return processIds;
        }



    }
}
