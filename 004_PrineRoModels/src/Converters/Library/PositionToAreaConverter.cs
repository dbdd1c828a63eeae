using PrineRo.Common.BusinessEntites;
using PrineRo.Models.Converters.Abstractions;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Converters.Library
{
    public class PositionToAreaConverter : BaseConverter<LPosition, LArea>
    {
        public override LPosition Convert(LArea value)
        {
            if (value == null)
            {
                return null;
            }
            // Only the area's X and Y survive; width and height are dropped.
            return new LPosition(new System.Windows.Point(value.Value.X, value.Value.Y));
        }

        public override LArea Convert(LPosition value)
        {
            if (value == null)
            {
                return null;
            }
            // A position becomes a zero-size area, so converting back returns the same point.
            return new LArea(new CustomRectangle(value.Value.X, value.Value.Y, 0, 0));
        }
    }
}
