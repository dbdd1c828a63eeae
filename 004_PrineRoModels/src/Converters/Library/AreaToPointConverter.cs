using Newtonsoft.Json;
using PrineRo.Common.Constants;
using PrineRo.Models.Models;
using PrineRo.Models.Models.LDataTypes;
using PrineRo.Common.Extensions;
using PrineRo.Common.BusinessEntites;
using System.Windows;


namespace PrineRo.Models.Converters.Library
{
    public class AreaToPointConverter : Abstractions.BaseConverter<LArea, LPosition>
    {
        /// <summary>
        /// Only the area's X and Y carry over to the point. value must not be null.
        /// </summary>
        public override LPosition Convert(LArea value)
        {
            var area = value.Value;
            return new LPosition(new Point(area.X, area.Y));
        }
    }
}
