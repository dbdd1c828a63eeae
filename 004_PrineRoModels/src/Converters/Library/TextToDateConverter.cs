using System;
using PrineRo.Models.Converters.Abstractions;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Converters.Library
{
    public class TextToDateConverter : BaseConverter<LText, LDate>
    {
        public override LDate Convert(LText value)
        {
            // Unparsable or null text gives null; parsing follows the current culture.
            if (!DateTimeOffset.TryParse(value?.Value, out DateTimeOffset result))
                return null;
            return result;
        }

        public override LText Convert(LDate value)
        {
            // Null gives empty text.
            var result = value?.Value.ToString("G") ?? string.Empty;
            return result;
        }
    }
}
