using System;

namespace PrineRo.Common.Extensions
{
    public static class TimeSpanExtension
    {
        /// <summary>
        /// Any value at or above TimeSpan.MaxValue.TotalSeconds, about 9.22e11, is out of range. It
        /// either throws or falls back to defaultTimeSpan.
        /// </summary>
        public static TimeSpan TryParseSeconds(
            double seconds,
            TimeSpan defaultTimeSpan,
            bool isThrowException = false,
            string title = "")
        {
            var maxTimeSpan = TimeSpan.MaxValue;
            if (maxTimeSpan.TotalSeconds <= seconds)
            {
                if (isThrowException)
                {
                    // A blank title is replaced by "Timespan" in the message.
                    throw new TimeSpanOverflowedException(
                        (string.IsNullOrWhiteSpace(title) ? "Timespan" : title) +
                        " overflowed because the duration is too long");
                }

                return defaultTimeSpan;
            }

            return TimeSpan.FromSeconds(seconds);
        }

        /// <summary>
        /// Same range rule as the overload above. Returns false exactly when result was set to
        /// defaultTimeSpan.
        /// </summary>
        public static bool TryParseSeconds(
            double seconds,
            TimeSpan defaultTimeSpan,
            out TimeSpan result,
            bool isThrowException = false,
            string title = "")
        {
            var maxTimeSpan = TimeSpan.MaxValue;
            if (maxTimeSpan.TotalSeconds <= seconds)
            {
                if (isThrowException)
                {
                    throw new TimeSpanOverflowedException(
                        (string.IsNullOrWhiteSpace(title) ? "Timespan" : title) +
                        " overflowed because the duration is too long");
                }

                result = defaultTimeSpan;

                return false;
            }

            result = TimeSpan.FromSeconds(seconds);

            return true;
        }
    }

    public class TimeSpanOverflowedException : Exception
    {
        public TimeSpanOverflowedException(string message)
            : base(message)
        {
        }
    }
}
