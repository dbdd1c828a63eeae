using PrineRo.Models.Models.LDataTypes.Generic;
using System.Windows;

namespace PrineRo.Models.Models.LDataTypes
{
    public class LPosition : LSignal<Point>
    {
        #region Methods

        /// <summary>
        /// Value starts as the point (0,0), not null.
        /// </summary>
        private LPosition()
            : base()
        { }

        public LPosition(Point value)
            : base(value)
        { }

        #endregion Methods
    }
}
