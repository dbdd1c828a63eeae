using System;
using System.Windows;
using PrineRo.Models.Converters.Abstractions;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Converters.Library
{
    public class NumberToPositionConverter : BaseConverter<LNumber, LPosition>
    {
        public override LPosition Convert(LNumber value)
        {
            // The number becomes X and Y is zero; converting back yields the base default.
            if (value != null)
                return new LPosition(new Point(value.Value, 0));
            return null;
        }
    }
}
