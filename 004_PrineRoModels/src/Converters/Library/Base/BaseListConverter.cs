using System.Collections.Generic;
using System.Linq;
using PrineRo.Models.Converters.Abstractions;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Converters.Library.Base
{
    public class BaseListConverter<TType> : BaseConverter<TType, LList> where TType : LSignal
    {
        public override LList Convert(TType value)
        {
            if (value == null)
                return null;
            // Wraps the value as the single list item.
            return new LList(new List<LSignal>(){value});
        }

        public override TType Convert(LList value)
        {
            // Only the first item converts back; others are ignored, and an empty or null list
            // gives null.
            var item = value?.Value.FirstOrDefault();
            return item != null ? ConvertersRepository.ConvertValue<TType>(item, default(TType)) : default(TType);
        }
    }
}
