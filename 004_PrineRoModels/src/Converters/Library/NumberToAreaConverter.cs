using PrineRo.Common.BusinessEntites;
using PrineRo.Models.Converters.Abstractions;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Converters.Library
{
    public class NumberToAreaConverter : BaseConverter<LNumber, LArea>
    {
        public override LArea Convert(LNumber value)
        {
            // Only the first rectangle argument comes from the number; the other three are zero.
            if (value != null)
                return new LArea(new CustomRectangle(value.Value, 0, 0, 0));
            return null;
        }
    }
}
