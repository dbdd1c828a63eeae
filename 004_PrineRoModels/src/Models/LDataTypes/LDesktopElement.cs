using PrineRo.Models.Models.LDataTypes.Generic;
using PrineRo.Models.Models.DesktopUI;
using System;

namespace PrineRo.Models.Models.LDataTypes
{
    public class LDesktopElement
        : LSignal<DesktopElementInfo>, IComparable<LDesktopElement>
    {
        /// <summary>
        /// Value must not be null, or this throws.
        /// </summary>
        public override bool IsDefault => Value.Id == Guid.Empty;

        #region Methods

        private LDesktopElement()
            : base()
        { }

        public LDesktopElement(DesktopElementInfo desktopElement)
            : base(desktopElement)
        { }

        /// <summary>
        /// Null sorts before this value. A non-LSignal argument, or a signal that is not a desktop
        /// element, throws ArgumentException.
        /// </summary>
        public override int CompareTo(object value)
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

            var valueAsLDesktopElement = lSignal.AsLDesktopElement;
            if (valueAsLDesktopElement == null)
            {
                throw new ArgumentException(
                    $"Comparable value must be LDesktopElement");
            }

            return CompareTo(valueAsLDesktopElement);
        }

        public int CompareTo(LDesktopElement other)
        {
            return other.Value.Id.CompareTo(Value.Id);
        }

        #endregion Methods
    }
}
