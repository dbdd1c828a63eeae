using PrineRo.Models.Models.LDataTypes.Generic;

namespace PrineRo.Models.Models.LDataTypes
{
    public class LText : LSignal<string>
    {
        #region Methods

        private LText()
            : base()
        { }

        public LText(string value)
            : base(value)
        { }

        /// <summary>
        /// Lets a string stand where an LText is expected. A null string gives an LText whose Value
        /// is null.
        /// </summary>
        public static implicit operator LText(string value) => new LText(value);

        #endregion Methods
    }
}
