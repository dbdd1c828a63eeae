using PrineRo.Common.BusinessEntites;
using PrineRo.Models.Models.LDataTypes.Generic;

namespace PrineRo.Models.Models.LDataTypes
{
    public class LArea : LSignal<CustomRectangle>
    {
        #region Methods

        /// <summary>
        /// Private; other code must build an area from a rectangle.
        /// </summary>
        private LArea()
            : base()
        { }

        public LArea(CustomRectangle value)
            : base(value)
        { }

        #endregion Methods
    }
}
