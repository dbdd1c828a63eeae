using PrineRo.Models.Models.LDataTypes.Generic;
using System.Collections.Generic;

namespace PrineRo.Models.Models.LDataTypes
{
    /// <summary>
    /// Image collection value under the name older files still carry in "$type"; its images are
    /// read into Value.
    /// </summary>
    public class LImageCollectionEntity : LSignal<List<LImage>>
    {
        #region Methods

        private LImageCollectionEntity()
            : base()
        { }

        #endregion Methods
    }
}
