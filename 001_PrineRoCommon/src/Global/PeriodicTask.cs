using System;
using System.Threading;
using System.Threading.Tasks;

namespace PrineRo.Common.Global
{
    public static class PeriodicTask
    {
        /// <summary>
        /// Waits one period before each run, so the action never runs at once. Cancellation throws
        /// from the delay or the check instead of returning normally.
        /// </summary>
        public static async Task Run(Action action, TimeSpan period, CancellationToken cancellationToken)
        {
            using (var localTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken))
            {
                while (!localTokenSource.IsCancellationRequested)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    await Task.Delay(period, localTokenSource.Token);
                    action();
                }
            }
        }
    }
}
