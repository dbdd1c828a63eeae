using PrineRo.Common.Helpers;
using PrineRo.Models.Converters.Library.Base;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Converters.Library.Signal
{
    public class SignalToTextConverter : BaseSignalConverter<LText>
    {
        protected override LText ConvertInternal(LSignal value)
        {
            // Unconvertible or null input gives empty text, never null.
            if (!ConversionHelper.TryConvertValue(value?.Value, out string result))
                result = string.Empty;
            return new LText(result);
        }
    }
}
