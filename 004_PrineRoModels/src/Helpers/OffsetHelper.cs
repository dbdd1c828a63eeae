using System;
using PrineRo.Models.Models.DesktopUI.Runtime;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Helpers
{
    public static class OffsetHelper
    {
        /// <summary>
        /// Turns an ArgumentOutOfRangeException from func into a direction-tagged exception. A zero
        /// or negative offset counts as LessLimit.
        /// </summary>
        public static T Add<T>(Func<int, T> func, int offsetParam)
        {
            try
            {
                return func(offsetParam);
            }
            catch (ArgumentOutOfRangeException)
            {
                if (offsetParam > 0)
                    throw new OffsetOutOfRangeExeption(OutOfRangePositionEnum.GreaterLimit);

                throw new OffsetOutOfRangeExeption(OutOfRangePositionEnum.LessLimit);
            }
        }

        /// <summary>
        /// Double version of the int overload, with the same sign rule.
        /// </summary>
        public static T Add<T>(Func<double, T> func, double offsetParam)
        {
            try
            {
                return func(offsetParam);
            }
            catch (ArgumentOutOfRangeException)
            {
                if (offsetParam > 0)
                    throw new OffsetOutOfRangeExeption(OutOfRangePositionEnum.GreaterLimit);

                throw new OffsetOutOfRangeExeption(OutOfRangePositionEnum.LessLimit);
            }
        }

        /// <summary>
        /// Clamps an overflowing shift to DateTimeOffset.MaxValue or MinValue when func uses Add.
        /// Any other exception propagates.
        /// </summary>
        public static DateTimeOffset DoForDateTime(Func<DateTimeOffset, DateTimeOffset> func, DateTimeOffset original)
        {
            try
            {
                return func(original);
            }
            catch (OffsetOutOfRangeExeption e)
            {
                return e.OutOfRangePosition == OutOfRangePositionEnum.GreaterLimit
                    ? DateTimeOffset.MaxValue
                    : DateTimeOffset.MinValue;
            }
        }

        /// <summary>
        /// Result always has a zero offset. Both null gives null. Any construction failure, such as
        /// a negative time, gives null instead of throwing.
        /// </summary>
        public static DateTimeOffset? ConcatenateDateTimeOffset(DateTimeOffset? date, TimeSpan? time)
        {
            DateTimeOffset? result = default;
            try
            {
                if (date.HasValue && time.HasValue)
                {
                    // Only the hour to millisecond components of time are used, so its Days part
                    // is dropped. Example: 1.02:30:00 becomes 02:30.
                    result = new DateTimeOffset(date.Value.Year, date.Value.Month, date.Value.Day,
                        time.Value.Hours, time.Value.Minutes, time.Value.Seconds, time.Value.Milliseconds,
                        TimeSpan.Zero);
                }
                else if (date.HasValue)
                {
                    result = new DateTimeOffset(date.Value.Date, TimeSpan.Zero);
                }
                else if (time.HasValue)
                {
                    // With no date, the time's ticks are counted from DateTimeOffset.MinValue.
                    result = new DateTimeOffset(time.Value.Ticks, TimeSpan.Zero);
                }
            }
            catch (Exception)
            {
                result = default;
            }

            return result;
        }

        /// <summary>
        /// Private, so only this class can catch it by type.
        /// </summary>
        private sealed class OffsetOutOfRangeExeption : Exception
        {
            public OffsetOutOfRangeExeption(OutOfRangePositionEnum outOfRangePosition)
            {
                OutOfRangePosition = outOfRangePosition;
            }

            public OutOfRangePositionEnum OutOfRangePosition { get; }
        }

        private enum OutOfRangePositionEnum
        {
            LessLimit,
            GreaterLimit
        }
    }
}
