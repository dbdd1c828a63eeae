using System;

namespace PrineRo.Common.Extensions
{
    public static class NumberExtensions
    {
        /// <summary>
        /// Accepts only a boxed long or double; a boxed int or any other type throws
        /// InvalidCastException. Doubles truncate toward zero, so 2.9 gives 2 and -2.9 gives -2.
        /// </summary>
        public static long ToLong(this object number)
        {
            if (number is long longInstance)
            {
                return longInstance;
            }

            if (number is double doubleInstance)
            {
                return (long)doubleInstance;
            }

            throw new InvalidCastException();
        }

        /// <summary>
        /// Rounds to the nearest multiple of roundTo with midpoints to even: 47 gives 50, 45 gives
        /// 40, 55 gives 60.
        /// </summary>
        public static double RoundOff(this double i, int roundTo = 10)
        {
            return Math.Round(i / roundTo) * roundTo;
        }

        /// <summary>
        /// Method cut number to limit.
        /// </summary>
        /// <param name="i">Number those value need to cut to limit.</param>
        /// <param name="minLimit">Min limit value.</param>
        /// <param name="maxLimit">Max limit value.</param>
        /// <returns>Cut to limit value.</returns>
        public static int CutToLimit(this int i, int minLimit, int maxLimit)
        {
            if (minLimit > maxLimit)
            {
                throw new ArgumentException("Value of min limit should be less or equal value of max limit.");
            }

            // Clamps inclusively, so 15 with limits 0 and 10 gives 10, and -3 gives 0.
            i = Math.Max(minLimit, i);
            i = Math.Min(maxLimit, i);

            return i;
        }

        /// <summary>
        /// Returns state number that is in range between min limit and max limit.
        /// </summary>
        /// <param name="numberToCheck">Number state of witch need to check.</param>
        /// <param name="minLimit">Min limit.</param>
        /// <param name="maxLimit">Max limit.</param>
        /// <returns>State of number in ranges if it's true, otherwise should be false.</returns>
        public static bool IsInRange(this int numberToCheck, int minLimit, int maxLimit)
        {
            if (minLimit > maxLimit)
            {
                throw new ArgumentException("Value of min limit should be less or equal value of max limit.");
            }

            // Both limits are inclusive, so 10 is in range for 0 to 10.
            return (minLimit <= numberToCheck) && (numberToCheck <= maxLimit);
        }

        /// <summary>
        /// Seconds as a wait timeout: milliseconds cut to 0..int.MaxValue, so waits never get an
        /// invalid or overflowed value.
        /// </summary>
        public static int FromSecondsToMillisecondsForWaitSafe(this int seconds)
        {
            return (int)Math.Min(Math.Max(seconds * 1000L, 0), int.MaxValue);
        }

        public static TimeSpan FromSecondsForWaitSafe(this int seconds)
        {
            return TimeSpan.FromMilliseconds(seconds.FromSecondsToMillisecondsForWaitSafe());
        }
    }
}
