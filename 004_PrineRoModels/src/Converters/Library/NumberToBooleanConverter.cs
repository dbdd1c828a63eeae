using PrineRo.Models.Converters.Abstractions;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Converters.Library
{
    public class NumberToBooleanConverter : BaseConverter<LNumber, LBoolean>
    {
        public override LBoolean Convert(LNumber value)
        {
            // Only positive numbers are true; zero, negative and null give false.
            return new LBoolean(value != null && value.Value > 0);
        }

        public override LNumber Convert(LBoolean value)
        {
            // Null maps to 0.
            return new LNumber(value?.Value == true ? 1 : 0);
        }
    }
}
