using System;
using PrineRo.Common.Helpers;
using PrineRo.Models.Converters.Library.Base;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Converters.Library.Signal
{
    public class SignalToDateConverter : BaseSignalConverter<LDate>
    {
        protected override LDate ConvertInternal(LSignal value)
        {
            if (!ConversionHelper.TryConvertValue(value?.Value, out DateTimeOffset result))
                return DateTimeOffset.MinValue;
            // Keeps only the date; the DateTime has unspecified kind, so the local offset replaces
            // the original.
            return new DateTimeOffset(result.Date);
        }
    }
}
