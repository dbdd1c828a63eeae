using Newtonsoft.Json;
using PrineRo.Common.Constants;
using PrineRo.Models.Models;
using PrineRo.Models.Models.LDataTypes;
using PrineRo.Common.Extensions;
using System;

namespace PrineRo.Models.Converters.Library
{
    public class DateTimeToBooleanConverter : Abstractions.BaseConverter<LDateTime, LBoolean>
    {
        /// <summary>
        /// False only when the signal or its value is null. Any actual date gives true.
        /// </summary>
        public override LBoolean Convert(LDateTime value)
        {
            var datetime = value?.Value;

            if (datetime == null)
            {
                return new LBoolean(false);
            }

            return new LBoolean(true);
        }
    }
}
