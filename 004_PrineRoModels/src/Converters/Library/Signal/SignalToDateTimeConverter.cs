using System;
using PrineRo.Common.Helpers;
using PrineRo.Models.Converters.Library.Base;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Converters.Library.Signal
{
    public class SignalToDateTimeConverter : BaseSignalConverter<LDateTime>
    {
        protected override LDateTime ConvertInternal(LSignal value)
        {
            // Unconvertible input gives DateTimeOffset.MinValue rather than null, matching
            // TextToDateTimeConverter.
            if (!ConversionHelper.TryConvertValue(value?.Value, out DateTimeOffset result))
                result = DateTimeOffset.MinValue;
            return result;
        }
    }
}
