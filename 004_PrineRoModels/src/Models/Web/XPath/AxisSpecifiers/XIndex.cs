using System;

namespace PrineRo.Models.Models.Web.XPath.AxisSpecifiers
{
    /// <summary>
    /// Represents xpath index expression. E.g. /div[0], /div[1], /div[2], /div[3] etc based on suplied index.
    /// </summary>
    public class XIndex : XBase
    {
        /// <summary>
        /// Gets the index.
        /// </summary>
        public int Index { get; }

        /// <summary>
        /// Initializes <see cref="XIndex" /> instance.
        /// </summary>
        /// <param name="index"></param>
        public XIndex(int index)
        {
            // Stored without a range check. XPath positions start at 1.
            Index = index;
        }

        /// <summary>
        /// Returns index string in following format '[i]'.
        /// </summary>
        /// <returns></returns>
        public override string ToXPathString()
        {
            // For example, an index of 3 renders "[3]".
            return $"[{Index}]";
        }
    }
}
