using System;
using PrineRo.Models.Converters.Abstractions;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Converters.Library
{
    public class TextToTimeConverter : BaseConverter<LText, LTime>
    {
        public override LTime Convert(LText value)
        {
            // A TimeSpan form such as "1:30" is tried first; otherwise a date-time's time of day
            // is used.
            if (TimeSpan.TryParse(value?.Value, out TimeSpan result))
                return result;
            if (DateTimeOffset.TryParse(value?.Value, out DateTimeOffset offset))
                return offset.TimeOfDay;
            // Text that neither form accepts gives null.
            return null;
        }

        public override LText Convert(LTime value)
        {
            if (value == null)
            {
                return new LText(string.Empty);
            }
            return new LText(value.Value.ToString("G"));
        }
    }
}
