using PrineRo.Models.Models.LDataTypes.Generic;
using System;

namespace PrineRo.Models.Models.LDataTypes
{
    public partial class LDesktopUIInspector
        : LSignal<Guid>, IComparable<LDesktopUIInspector>
    {
        #region Methods

        /// <summary>
        /// Private, so outside code must supply an inspector Id.
        /// </summary>
        private LDesktopUIInspector()
            : base()
        { }

        public LDesktopUIInspector(Guid idDesktopUIInspector)
            : base(idDesktopUIInspector)
        { }

        /// <summary>
        /// Null sorts before this value. Anything that is not an LSignal, or not a desktop
        /// inspector signal, throws ArgumentException.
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

            var valueAsUIInspector = lSignal.AsLDesktopUIInspector;
            if (valueAsUIInspector == null)
            {
                throw new ArgumentException(
                    $"Comparable value must be LDesktopUIInspector");
            }

            return CompareTo(valueAsUIInspector);
        }

        public int CompareTo(LDesktopUIInspector other)
        {
            return other.Value.CompareTo(Value);
        }

        #endregion Methods
    }
}
