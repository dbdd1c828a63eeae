using System;
using System.Threading;
using PrineRo.Common.Global.Logging;

namespace PrineRo.Common.Helpers
{
    public static class DelayHelper
    {
        private static readonly ILog Logger = AppLogger.GetForCurrentClass();

        /// <summary>
        /// Delays the task for given time in seconds
        /// </summary>
        /// <param name="delay"></param>
        /// <returns></returns>
        public static bool Delay(double delay)
        {
            return Delay(delay, CancellationToken.None);
        }

        /// <summary>
        /// Delays the task for given time in seconds
        /// </summary>
        /// <param name="delay"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public static bool Delay(double delay, CancellationToken token)
        {
            // Seconds become a TimeSpan. For example, 1.5 gives 1500 ms.
            return Delay(TimeSpan.FromSeconds(delay), token);
        }

        /// <summary>
        /// Delays the task for given time in milliseconds
        /// </summary>
        /// <param name="delay"></param>
        /// <returns></returns>
        public static bool DelayMilliseconds(double delay)
        {
            return DelayMilliseconds(delay, CancellationToken.None);
        }

        /// <summary>
        /// Delays the task for given time in milliseconds
        /// </summary>
        /// <param name="delay"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public static bool DelayMilliseconds(double delay, CancellationToken token)
        {
            return Delay(TimeSpan.FromMilliseconds(delay), token);
        }

        /// <summary>
        /// Delays the task for given time
        /// </summary>
        /// <param name="delay"></param>
        /// <returns></returns>
        public static bool Delay(TimeSpan delay)
        {
            return Delay(delay, CancellationToken.None);
        }

        /// <summary>
        /// Delays the task for given time. If it has been cancelled or the token is disposed,
        /// it returns false.
        /// </summary>
        /// <param name="delay"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public static bool Delay(TimeSpan delay, CancellationToken token)
        {

            // Zero or negative delays return false immediately, without waiting.
            if (delay.TotalMilliseconds <= 0)
            {
                return false;
            }

            try
            {
                // The event is never set, so only the timeout or the token ends the wait.
                using (var continueHandle = new ManualResetEventSlim(false))
                {
                    continueHandle.Wait(delay, token);
                }

                // True means the full delay elapsed without cancellation.
                return true;
            }
            catch (OperationCanceledException)
            {
                Logger.Debug("Delay task was canceled.");
                return false;
            }
            catch (ObjectDisposedException)
            {
                // A disposed token's source ends the wait the same way as cancellation.
                Logger.Debug("Delay task canceled, because of disposed cancellation token.");
                return false;
            }
        }

        /// <summary>
        /// If the condition is true, it will check it with given interval
        /// </summary>
        public static void Delay(TimeSpan checkContinueInterval, Func<bool> checkContinueWait)
        {
            while (checkContinueWait())
            {
                // Whether the inner delay was cut short is ignored. The loop only rechecks the
                // condition.
                DelayHelper.Delay(checkContinueInterval);
            }
        }
    }
}
