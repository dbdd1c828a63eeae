using PrineRo.Models.Models.LDataTypes;
using System;

namespace PrineRo.Models.Converters.Abstractions
{
    public abstract class BaseConverter<TType1, TType2> : IConverter
        where TType1 : LSignal where TType2 : LSignal
    {
        TType IConverter.Convert<TValue, TType>(TValue value, TType notConvertedValue)
        {
            // Value must be non-null; types are matched exactly, so subclasses get
            // notConvertedValue, except that a converter from LSignal takes any signal.
            var type = value.GetType();
            if (typeof(TType1) == type)
                return Convert(value as TType1) as TType;
            if (typeof(TType2) == type || typeof(TType2) == typeof(LSignal))
                return Convert(value as TType2) as TType;
            return notConvertedValue;
        }

        public virtual TType2 Convert(TType1 value) => default;

        public virtual TType1 Convert(TType2 value) => default;

        public Type Type1 => typeof(TType1);
        public Type Type2 => typeof(TType2);
    }
}
