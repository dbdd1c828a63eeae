using PrineRo.Models.Converters.Abstractions;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Converters.Library.Base
{
    public abstract class BaseSignalConverter<TType> : BaseConverter<TType, LSignal> where TType : LSignal
    {
        public override LSignal Convert(TType value)
        {
            // Every target type is already a signal, so this is only an upcast.
            return value;
        }

        public override TType Convert(LSignal value)
        {
            // A value already of the target type is returned unchanged; otherwise, null included,
            // ConvertInternal decides.
            if (!(value is TType result))
                result = ConvertInternal(value);
            return result;
        }

        protected abstract TType ConvertInternal(LSignal value);
    }
}
