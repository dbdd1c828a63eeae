using System.Linq;
using PrineRo.Models.Converters.Abstractions;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Converters.Library.Base
{
    public class BaseDictionaryConverter<TType> : BaseConverter<TType, LDictionary> where TType : LSignal
    {
        public override LDictionary Convert(TType value)
        {
            if (value == null)
                return null;
            // The value is the single entry under key "item1".
            return new LDictionary()
            {
                {"item1", value}
            };
        }

        public override TType Convert(LDictionary value)
        {
            // Only the first value in enumeration order is converted back; the rest are ignored.
            var item = value?.Value.Values.FirstOrDefault();
            // An empty or null dictionary gives the default, null.
            return item != null ? ConvertersRepository.ConvertValue<TType>(item, default(TType)) : default(TType);
        }
    }
}
