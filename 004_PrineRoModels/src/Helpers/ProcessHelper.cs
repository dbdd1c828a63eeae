using System;
using System.Diagnostics;
using PrineRo.Common.Global.Logging;

namespace PrineRo.Models.Helpers
{
    public static class ProcessHelper
    {
        private static ILog Logger => AppLogger.GetForCurrentClass();

        /// <summary>
        /// Tries a graceful close and wait first, then kills. isForceKill skips the graceful step.
        /// A null process makes every step a no-op.
        /// </summary>
        public static void CloseCurrentProcess(Process currentProcess, int closeTimeoutMilliseconds, bool isForceKill = false)
        {
            if (!isForceKill)
            {
                // Each step swallows its own exception, so a process that has already exited still
                // reaches Kill and Dispose.
                try
                {
                    currentProcess?.CloseMainWindow();
                }
                catch
                {
                    // ignored
                }

                try
                {
                    currentProcess?.WaitForExit(milliseconds: closeTimeoutMilliseconds);
                }
                catch
                {
                    // ignored
                }
            }

            try
            {
                currentProcess?.Kill();
                currentProcess?.WaitForExit(milliseconds: closeTimeoutMilliseconds);
            }
            catch
            {
                // ignored
            }

            try
            {
                currentProcess?.Dispose();
                currentProcess = null;
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Any exception from the lookup, such as no process with that id, counts as not alive.
        /// </summary>
        public static bool IsProcessAlive(int processId)
        {
            var processIsAlive = true;

            try
            {
                using (var process = Process.GetProcessById(processId))
                {
                    processIsAlive = !process.HasExited;
                    // A still-running process is logged as an error.
                    if (processIsAlive) Logger.Error($"Process with name {process.ProcessName} is alive yet.");
                }
            }
            catch (Exception)
            {
                processIsAlive = false;
            }

            return processIsAlive;
        }

        /// <summary>
        /// Unlike IsProcessAlive, a missing process id is not caught here.
        /// </summary>
        public static string GetProcessName(int processId)
        {
            using (var process = Process.GetProcessById(processId))
            {
                return process.ProcessName;
            }
        }
    }
}
