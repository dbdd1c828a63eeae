using PrineRo.Models.Models.LDataTypes.Generic;
using PrineRo.Models.Models.Web.Elements;
using System;

namespace PrineRo.Models.Models.LDataTypes
{
    public partial class LWebElement
        : LSignal<WebElementInfo>, IComparable<LWebElement>
    {
        /// <summary>
        /// Value must not be null, or this throws.
        /// </summary>
        public override bool IsDefault => Value.Id == Guid.Empty;

        #region Methods

        private LWebElement()
            : base()
        { }

        public LWebElement(WebElementInfo webElement)
            : base(webElement)
        { }

        /// <summary>
        /// Null sorts before this value. Anything that is not an LSignal, or not a web element
        /// signal, throws ArgumentException.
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

            var valueAsLWebElement = lSignal.AsLWebElement;
            if (valueAsLWebElement == null)
            {
                throw new ArgumentException(
                    $"Comparable value must be LWebElement");
            }

            return CompareTo(valueAsLWebElement);
        }

        public int CompareTo(LWebElement other)
        {
            return other.Value.Id.CompareTo(Value.Id);
        }

        #endregion Methods
    }
}
