using PrineRo.Models.Converters;
using Newtonsoft.Json;
using System;
using System.Collections;

namespace PrineRo.Models.Models.LDataTypes
{
    /// <summary>
    /// Base of every value that flows between building blocks. A plain LSignal carries an untyped
    /// value; the typed signals derive from LSignal&lt;T&gt;.
    /// </summary>
    public class LSignal : IComparable
    {
        private object value;

        /// <summary>
        /// The empty signal: a plain LSignal without a value.
        /// </summary>
        public static readonly LSignal Empty = new LSignal();

        #region Methods

        protected LSignal()
        { }

        protected LSignal(object value)
        {
            this.value = value;
        }

        /// <summary>
        /// Wraps a text in an LText; any other value, null included, in a plain LSignal.
        /// </summary>
        public static LSignal Create(object value = null)
        {
            return value is string text ? new LText(text) : new LSignal(value);
        }

        /// <summary>
        /// Converts through ConvertersRepository; a signal already of type T is returned as it is,
        /// and an unconvertible one gives null.
        /// </summary>
        public T Convert<T>() where T : LSignal
        {
            return ConvertersRepository.ConvertValue<T>(this);
        }

        public LEnum<T> AsLEnum<T>() where T : struct, IConvertible, IComparable, IFormattable
        {
            return Convert<LEnum<T>>();
        }

        /// <summary>
        /// Null sorts before this value. A non-LSignal argument, or one that cannot convert to
        /// this signal's type, throws ArgumentException; otherwise the two values are compared.
        /// </summary>
        public virtual int CompareTo(object value)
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

            var converted = ConvertersRepository.ConvertValue(lSignal, GetType());
            if (converted == null)
            {
                throw new ArgumentException(
                    $"Comparable value must be {GetType().Name}");
            }

            return Comparer.Default.Compare(Value, converted.Value);
        }

        /// <summary>
        /// Signals are equal when they are of the same type and hold equal values.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is LSignal other && other.GetType() == GetType() && Equals(Value, other.Value);
        }

        public override int GetHashCode()
        {
            return Value?.GetHashCode() ?? 0;
        }

        protected void SetValue<T>(ref T field, T value)
        {
            field = value;
        }

        #endregion Methods

        #region Properties

        [JsonProperty]
        public object Value
        {
            get { return value; }
            protected set { this.value = value; }
        }

        [JsonIgnore]
        public virtual bool IsDefault => Value == null;

        [JsonIgnore]
        public LText AsLText => Convert<LText>();

        [JsonIgnore]
        public LFile AsLFile => Convert<LFile>();

        [JsonIgnore]
        public LDesktopElement AsLDesktopElement => Convert<LDesktopElement>();

        [JsonIgnore]
        public LDesktopUIInspector AsLDesktopUIInspector => Convert<LDesktopUIInspector>();

        [JsonIgnore]
        public LWebElement AsLWebElement => Convert<LWebElement>();

        [JsonIgnore]
        public LWebInspector AsLWebInspector => Convert<LWebInspector>();

        #endregion Properties
    }
}
