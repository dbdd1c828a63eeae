using PrineRo.Models.Converters.Abstractions;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Converters.Library
{
    public class PositionToBooleanConverter : BaseConverter<LPosition, LBoolean>
    {
        public override LBoolean Convert(LPosition value)
        {
            // Any non-null position is true, including (0,0); only null gives false.
            return new LBoolean(value != null);
        }
    }
}
