using PrineRo.Models.Models.LDataTypes.Generic;
using System;

namespace PrineRo.Models.Models.LDataTypes
{
    public class LTime : LSignal<TimeSpan>
    {
        #region Methods

        private LTime()
            : base()
        { }

        public LTime(TimeSpan value)
            : base(value)
        { }

        /// <summary>
        /// Lets a TimeSpan stand where an LTime is expected.
        /// </summary>
        public static implicit operator LTime(TimeSpan value) => new LTime(value);

        #endregion Methods
    }
}
