using System.Windows;
using PrineRo.Common.Helpers;
using PrineRo.Models.Converters.Library.Base;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Converters.Library.Signal
{
    public class SignalToPositionConverter : BaseSignalConverter<LPosition>
    {
        protected override LPosition ConvertInternal(LSignal value)
        {
            // Unconvertible input gives the point (0,0), never null.
            if (!ConversionHelper.TryConvertValue(value?.Value, out Point result))
                result = new Point();
            return new LPosition(result);
        }
    }
}
