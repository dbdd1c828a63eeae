using System;
using PrineRo.Models.Converters.Abstractions;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Converters.Library
{
    public class NumberToDateTimeConverter : BaseConverter<LNumber, LDateTime>
    {
        public override LDateTime Convert(LNumber value)
        {
            if (value != null)
                return new LDateTime(new DateTime((long) value.Value));
            return null;
        }

        public override LNumber Convert(LDateTime value)
        {
            if (value != null)
                return new LNumber(value.Value.Ticks);
            return null;
        }
    }
}
