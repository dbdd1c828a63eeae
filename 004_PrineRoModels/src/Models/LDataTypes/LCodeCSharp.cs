using PrineRo.Models.Models.LDataTypes.Generic;
using PrineRo.Models.Models.Code;
using System;

namespace PrineRo.Models.Models.LDataTypes
{
    public partial class LCodeCSharp
        : LSignal<CodeCSharp>, IComparable<LCodeCSharp>
    {
        #region Methods

        /// <summary>
        /// Private, so outside code must supply a CodeCSharp value.
        /// </summary>
        private LCodeCSharp()
            : base()
        {
            
        }

        public LCodeCSharp(CodeCSharp codeCSharp)
            : base(codeCSharp)
        {

        }

        #endregion Methods
    }
}
