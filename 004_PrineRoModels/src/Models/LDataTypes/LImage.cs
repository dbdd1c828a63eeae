using PrineRo.Models.Models.LDataTypes.Generic;
using System;
using System.Windows;

namespace PrineRo.Models.Models.LDataTypes
{
    /// <summary>
    /// The signal's Value is the image Id; ClickPoint is where a click on the found image lands.
    /// </summary>
    public class LImage : LSignal<Guid>
    {
        #region Methods

        private LImage()
            : base()
        { }

        /// <summary>
        /// A null clickPoint leaves ClickPoint at (0,0).
        /// </summary>
        public LImage(Guid imageId, Point? clickPoint)
            : base(imageId)
        {
            ClickPoint = clickPoint ?? new Point();
        }

        #endregion Methods

        #region Properties

        public Point ClickPoint { get; set; }

        #endregion Properties
    }
}
