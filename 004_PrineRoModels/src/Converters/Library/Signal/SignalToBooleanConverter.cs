using PrineRo.Common.Helpers;
using PrineRo.Models.Converters.Library.Base;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Converters.Library.Signal
{
    public class SignalToBooleanConverter : BaseSignalConverter<LBoolean>
    {
        protected override LBoolean ConvertInternal(LSignal value)
        {
            // When not convertible, any non-null payload counts as true and null as false.
            if (!ConversionHelper.TryConvertValue(value?.Value, out bool result))
                result = value?.Value != null;
            return new LBoolean(result);
        }
    }
}
