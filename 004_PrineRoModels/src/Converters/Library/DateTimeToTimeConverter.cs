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
            var datetime = value.Value;
            var dateTime = new DateTimeOffset();
            dateTime = dateTime.AddHours(datetime.Hours);
            dateTime = dateTime.AddMinutes(datetime.Minutes);
            dateTime = dateTime.AddSeconds(datetime.Seconds);
            dateTime = dateTime.AddMilliseconds(datetime.Milliseconds);

            return new LDateTime(dateTime);
        }
    }
}
