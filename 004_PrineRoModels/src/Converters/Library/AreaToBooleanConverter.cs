using Newtonsoft.Json;
using PrineRo.Common.Constants;
using PrineRo.Models.Models;
using PrineRo.Models.Models.LDataTypes;
using PrineRo.Common.Extensions;
using PrineRo.Common.BusinessEntites;

namespace PrineRo.Models.Converters.Library
{
    public class AreaToBooleanConverter : Abstractions.BaseConverter<LArea, LBoolean>
    {
        /// <summary>
        /// True for any non-null area, whatever its position or extent.
        /// </summary>
        public override LBoolean Convert(LArea value)
        {
            return new LBoolean(value != null);
        }
    }
}
