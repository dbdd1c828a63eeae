using System.Collections.Generic;
using PrineRo.Common.Helpers;
using PrineRo.Models.Converters.Library.Base;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Converters.Library.Signal
{
    public class SignalToDictionaryConverter : BaseSignalConverter<LDictionary>
    {
        protected override LDictionary ConvertInternal(LSignal value)
        {
            // A payload that isn't a dictionary is kept whole as the single entry "item1", the
            // same key BaseDictionaryConverter uses.
            if (!ConversionHelper.TryConvertValue(value?.Value, out Dictionary<string, LSignal> result))
                result = new Dictionary<string, LSignal>()
                {
                    {"item1", value}
                };
            return new LDictionary(result);
        }
    }
}
