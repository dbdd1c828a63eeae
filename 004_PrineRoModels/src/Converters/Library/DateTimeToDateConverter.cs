using System;

using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Converters.Library
{
    public class DateTimeToDateConverter : Abstractions.BaseConverter<LDateTime, LDate>
    {
        public override LDate Convert(LDateTime value)
        {
            // Midnight is taken at the original offset, and that offset is kept.
            var date = value.Value;
            return new LDate(
                new DateTimeOffset(date.Date, date.Offset)
            );
        }

        /// <summary>
        /// The offset comes from the DateTime's Kind, which gives the machine's local offset unless
        /// the Kind is Utc, not from the original value.
        /// </summary>
        public override LDateTime Convert(LDate value)
        {
            var result = new LDateTime(new DateTimeOffset(value.Value.Date));
            return result;
        }
    }
}
