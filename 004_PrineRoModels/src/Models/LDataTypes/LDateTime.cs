using PrineRo.Models.Models.LDataTypes.Generic;
using System;

namespace PrineRo.Models.Models.LDataTypes
{
    public class LDateTime : LSignal<DateTimeOffset>
    {
        #region Methods

        private LDateTime()
            : base()
        { }

        public LDateTime(DateTimeOffset value)
            : base(value)
        { }

        /// <summary>
        /// Same conversion as LDate's. The target type decides which of the two is built.
        /// </summary>
        public static implicit operator LDateTime(DateTimeOffset value) => new LDateTime(value);

        #endregion Methods
    }
}
