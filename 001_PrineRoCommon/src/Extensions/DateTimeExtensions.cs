using System;

namespace PrineRo.Common.Extensions
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Reads the value as UTC whatever its Kind and gives it a zero offset.
        /// </summary>
        public static DateTimeOffset UtcDateTimeAsUtcOffset(this DateTime dateTime)
        {
            return new DateTimeOffset(DateTime.SpecifyKind(dateTime, DateTimeKind.Utc), TimeSpan.Zero);
        }

        /// <summary>
        /// Midnight at the start of the same day, in the same Kind.
        /// </summary>
        public static DateTime GetDateZeroTime(this DateTime dateTime)
        {
            return dateTime.Date;
        }

        public static long? ToUTCTicks(this DateTime? dateTime)
        {
            if (!dateTime.HasValue)
            {
                return null;
            }

            var utcDate = dateTime.Value;
            // Unspecified kind is treated as local time; values already in UTC are unchanged.
            utcDate = utcDate.ToUniversalTime();
            return utcDate.Ticks;
        }

        /// <summary>
        /// Returns only the sub-second part in milliseconds, so 2.345 s gives about 345. A negative
        /// span gives a negative result, so -1.5 s gives -500.
        /// </summary>
        public static double GetFullMilliseconds(this TimeSpan timeSpan)
        {
            double seconds = timeSpan.Ticks / (double)TimeSpan.TicksPerSecond;
            return (seconds - Math.Truncate(seconds)) * 1000d;
        }
    }
}
