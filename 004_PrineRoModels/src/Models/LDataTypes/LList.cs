using PrineRo.Models.Models.LDataTypes.Generic;
using System.Collections.Generic;

namespace PrineRo.Models.Models.LDataTypes
{
    public class LList : LSignal<List<LSignal>>
    {
        #region Methods

        /// <summary>
        /// Leaves Value null. The public constructor stores the list it is given.
        /// </summary>
        private LList()
            : base()
        { }

        public LList(List<LSignal> value)
            : base(value)
        { }

        #endregion Methods
    }
}
