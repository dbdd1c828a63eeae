using System;
using PrineRo.Models.Converters.Abstractions;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Converters.Library
{
    public class TextToDateTimeConverter : BaseConverter<LText, LDateTime>
    {
        public override LDateTime Convert(LText value)
        {
            // Unlike the date converter, unreadable text gives MinValue, not null.
            if (!DateTimeOffset.TryParse(value?.Value, out DateTimeOffset result))
                return new LDateTime(DateTimeOffset.MinValue);
            return result;
        }

        public override LText Convert(LDateTime value)
        {
            // Uses the general "G" format of the current culture; null gives empty text.
            var result = value?.Value.ToString("G") ?? string.Empty;
            return new LText(result);
        }
    }
}
