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

        /// <summary>
        /// Orders by source code text.
        /// </summary>
        public int CompareTo(LCodeCSharp other)
        {
            return string.Compare(other.Value?.Body?.SourceCode, Value?.Body?.SourceCode, StringComparison.Ordinal);
        }

        #endregion Methods
    }
}
