using System;
using PrineRo.Common.Helpers;
using PrineRo.Models.Converters.Library.Base;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Converters.Library.Signal
{
    public class SignalToTimeConverter : BaseSignalConverter<LTime>
    {
        protected override LTime ConvertInternal(LSignal value)
        {
            if (!ConversionHelper.TryConvertValue(value?.Value, out DateTimeOffset result))
                result = DateTimeOffset.MinValue;
            return result.TimeOfDay;
        }
    }
}
