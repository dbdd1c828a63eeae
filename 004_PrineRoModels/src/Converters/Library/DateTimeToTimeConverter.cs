using System;


using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Converters.Library
{
    public class DateTimeToTimeConverter : Abstractions.BaseConverter<LDateTime, LTime>
    {
        /// <summary>
        /// The date and offset are dropped, leaving only the time of day.
        /// </summary>
        public override LTime Convert(LDateTime value)
        {
            return new LTime(value.Value.TimeOfDay);
        }

        /// <summary>
        /// Starts from the default value: minimum date, offset zero. Days and sub-millisecond ticks
        /// are ignored, so 1.02:03:04.5 becomes 02:03:04.500.
        /// </summary>
        public override LDateTime Convert(LTime value)
        {
            var time = value.Value;
            var dateTime = new DateTimeOffset();
            dateTime = dateTime.AddHours(time.Hours);
            dateTime = dateTime.AddMinutes(time.Minutes);
            dateTime = dateTime.AddSeconds(time.Seconds);
            dateTime = dateTime.AddMilliseconds(time.Milliseconds);

            return new LDateTime(dateTime);
        }
    }
}
