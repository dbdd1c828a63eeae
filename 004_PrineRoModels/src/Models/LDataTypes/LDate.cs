using PrineRo.Models.Models.LDataTypes.Generic;
using System;

namespace PrineRo.Models.Models.LDataTypes
{
    /// <summary>
    /// A date; only the date part of Value is meant.
    /// </summary>
    public class LDate : LSignal<DateTimeOffset>
    {
        #region Methods

        private LDate()
            : base()
        { }

        public LDate(DateTimeOffset value)
            : base(value)
        { }

        public static implicit operator LDate(DateTimeOffset value) => new LDate(value);

        #endregion Methods
    }
}
