using PrineRo.Models.Models.LDataTypes.Generic;

namespace PrineRo.Models.Models.LDataTypes
{
    public class LBoolean : LSignal<bool>
    {
        #region Methods

        /// <summary>
        /// Starts as false, so IsDefault is already false here.
        /// </summary>
        private LBoolean()
            : base()
        { }

        public LBoolean(bool value)
            : base(value)
        { }

        #endregion Methods
    }
}
