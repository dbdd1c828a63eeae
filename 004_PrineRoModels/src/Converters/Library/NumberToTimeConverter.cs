using System;
using PrineRo.Models.Converters.Abstractions;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Converters.Library
{
    public class NumberToTimeConverter : BaseConverter<LNumber, LTime>
    {
        public override LTime Convert(LNumber value)
        {
            // The number counts seconds, e.g. 90 gives 00:01:30.
            if (value != null)
                return new LTime(TimeSpan.FromSeconds(value.Value));
            return null;
        }

        public override LNumber Convert(LTime value)
        {
            if (value != null)
                return new LNumber(value.Value.TotalSeconds, false);
            return null;
        }
    }
}
