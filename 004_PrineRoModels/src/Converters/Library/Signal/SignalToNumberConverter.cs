using PrineRo.Common.Helpers;
using PrineRo.Models.Converters.Library.Base;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Converters.Library.Signal
{
    public class SignalToNumberConverter : BaseSignalConverter<LNumber>
    {
        protected override LNumber ConvertInternal(LSignal value)
        {
            // Unconvertible or null input gives 0, never null.
            if (!ConversionHelper.TryConvertValue(value?.Value, out double result))
                result = 0.0;
            return new LNumber(result, false);
        }
    }
}
