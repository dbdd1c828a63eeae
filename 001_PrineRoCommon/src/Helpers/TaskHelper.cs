using System;
using PrineRo.Common.Global.Logging;

namespace PrineRo.Common.Helpers
{
    public static class TaskHelper
    {
        private static readonly ILog logger = AppLogger.GetForCurrentClass();

        /// <summary>
        /// Returns the result of func, or the default of T when it throws; the error is logged.
        /// </summary>
        public static T ExecutionSafe<T>(Func<T> func, string errorMessage = null)
        {
            try
            {
                return func();
            }
            catch (Exception e)
            {
                logger.Error(e, errorMessage ?? "Execution failed");
                return default(T);
            }
        }
    }
}
