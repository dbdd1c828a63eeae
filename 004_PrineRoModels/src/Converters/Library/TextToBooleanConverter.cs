using System.Globalization;
using PrineRo.Common.Helpers;
using PrineRo.Models.Converters.Abstractions;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Converters.Library
{
    public class TextToBooleanConverter : BaseConverter<LText, LBoolean>
    {
        public override LBoolean Convert(LText value)
        {
            // Unparsable or null text gives false rather than failing.
            if (!ConversionHelper.TryConvertValue(value?.Value, out bool result))
                result = false;
            return new LBoolean(result);
        }

        public override LText Convert(LBoolean value)
        {
            // Invariant culture gives "True" or "False"; null gives an empty string.
            var result = value?.Value.ToString(CultureInfo.InvariantCulture) ?? string.Empty;
            return new LText(result);
        }
    }
}
