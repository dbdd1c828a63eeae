using System;
using System.Threading;

namespace PrineRo.Common.Helpers
{
    /// <summary>
    /// Runs code under the write lock of the given lock slim; the lock is released even when the
    /// code throws.
    /// </summary>
    public static class SafeExecuteHelper
    {
        public static void ExecuteSafe(ReaderWriterLockSlim lockSlim, Action action)
        {
            ExecuteSafe(lockSlim, () =>
            {
                action();
                return true;
            });
        }

        public static T ExecuteSafe<T>(ReaderWriterLockSlim lockSlim, Func<T> func)
        {
            lockSlim.EnterWriteLock();
            try
            {
                return func();
            }
            finally
            {
                lockSlim.ExitWriteLock();
            }
        }
    }
}
