using PrineRo.Models.Models.LDataTypes.Generic;

namespace PrineRo.Models.Models.LDataTypes
{
    /// <summary>
    /// Names a signal type; Value holds the type's full name, e.g.
    /// "PrineRo.Models.Models.LDataTypes.LText".
    /// </summary>
    public class LType : LSignal<string>
    {
        #region Methods

        private LType()
            : base()
        { }

        #endregion Methods
    }
}
