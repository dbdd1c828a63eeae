using PrineRo.Models.Models.LDataTypes.Generic;
using PrineRo.Common.Helpers;
using PrineRo.Common.Extensions;
using System;

namespace PrineRo.Models.Models.LDataTypes
{
    public partial class LEnum<T>
        : LSignal<T>, IComparable<LEnum<T>>
        where T : struct, IConvertible, IComparable, IFormattable
    {
        /// <summary>
        /// Default means the zero value of T.
        /// </summary>
        public override bool IsDefault => Equals(Value, default(T));

        #region Methods

        private LEnum()
            : base()
        { }

        public LEnum(T value)
            : base(value)
        { }

        /// <summary>
        /// Null sorts before this value. Anything that is not an LSignal of the same enum type
        /// throws ArgumentException.
        /// </summary>
        public int CompareTo(object value)
        {
            if (value == null)
            {
                return 1;
            }

            var lSignal = value as LSignal;
            if (lSignal == null)
            {
                throw new ArgumentException(
                    $"Comparable value must be inherited from LSignal");
            }

            var valueLEnum = lSignal.AsLEnum<T>();
            if (valueLEnum == null)
            {
                throw new ArgumentException(
                    $"Comparable value must be LDesktopElement");
            }

            return CompareTo(valueLEnum);
        }

        public int CompareTo(LEnum<T> other)
        {
            return other.Value.CompareTo(Value);
        }

        /// <summary>
        /// Uses the enum's description when it is not blank, otherwise its name. T must be an enum
        /// at runtime, or the cast to Enum throws InvalidCastException.
        /// </summary>
        public override string ToString()
        {
            var result = EnumerationHelper.GetDescription((Enum)(object)Value);
            return result.NotIsNullOrWhiteSpace() ? result : Value.ToString();
        }

        #endregion Methods
    }
}
