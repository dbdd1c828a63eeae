using PrineRo.Models.Models.LDataTypes.Generic;
using System;

namespace PrineRo.Models.Models.LDataTypes
{
    public class LNumber : LSignal<double>
    {
        #region Methods

        private LNumber()
            : base()
        { }

        /// <summary>
        /// An integer number is rounded to the nearest whole value.
        /// </summary>
        public LNumber(double value, bool isInteger = false)
            : base(isInteger ? Math.Round(value) : value)
        { }

        public static implicit operator LNumber(double value) => new LNumber(value);

        #endregion Methods
    }
}
