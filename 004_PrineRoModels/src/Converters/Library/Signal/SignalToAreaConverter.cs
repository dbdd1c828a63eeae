using PrineRo.Common.BusinessEntites;
using PrineRo.Common.Helpers;
using PrineRo.Models.Converters.Library.Base;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Converters.Library.Signal
{
    public class SignalToAreaConverter : BaseSignalConverter<LArea>
    {
        protected override LArea ConvertInternal(LSignal value)
        {
            // Unconvertible or null signals give a default rectangle, never null.
            if (!ConversionHelper.TryConvertValue(value?.Value, out CustomRectangle result))
                result = new CustomRectangle();
            return new LArea(result);
        }
    }
}
