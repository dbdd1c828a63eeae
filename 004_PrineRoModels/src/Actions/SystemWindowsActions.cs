using PrineRo.Models.BusinessModels;
using PrineRo.Models.Constants;
using System;
using System.Threading.Tasks;

namespace PrineRo.Models.Actions
{
    public static class SystemWindowsActions
    {
        /// <summary>
        /// Milliseconds; the same limit goes to the connection and to the wait here.
        /// </summary>
        private const int TimeOut = 10000;

        public static void ProcessSystemWindows(AutomationRunItemStateBM state, ProcessesAction action, Action<string> addKeyframe)
        {
            // None does nothing and logs no keyframe.
            if (action == ProcessesAction.None)
            {
                return;
            }

            var actionTextPart = action == ProcessesAction.Close ? "Closing" : "Minimizing";

            addKeyframe($"{actionTextPart} all open windows.");

            Task<bool> task = state.Connection.ProcessUiProcesses(action, TimeOut);

            // Wait returns after the timeout without throwing; cancellation of the run token
            // throws OperationCanceledException instead.
            task.Wait(TimeOut, state.Token);

            // A still-running task only logs a timeout keyframe; the run then continues.
            if (!task.IsCompleted)
                addKeyframe($"{actionTextPart} all open windows timeout.");
        }
    }
}
