using System.Collections.Generic;
using PrineRo.Common.Helpers;
using PrineRo.Models.Converters.Library.Base;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Converters.Library.Signal
{
    public class SignalToListConverter : BaseSignalConverter<LList>
    {
        protected override LList ConvertInternal(LSignal value)
        {
            // A non-list payload becomes a one-element list holding the signal itself; null input
            // gives a list containing null.
            if (!ConversionHelper.TryConvertValue(value?.Value, out List<LSignal> result))
                result = new List<LSignal>()
                {
                    value
                };
            return new LList(result);
        }
    }
}
