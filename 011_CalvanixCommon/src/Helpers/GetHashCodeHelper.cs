using System.Collections.Generic;
using System.Linq;

namespace Calvanix.Common.Helpers
{
    /// <summary>
    ///     Helper methods for calculating GetHashCode
    /// </summary>
    public static class GetHashCodeHelper
    {
        /// <summary>
        ///     Used for calculating GetHashCode of an IList
        /// </summary>
        public static int GetListHash<T>(this IList<T> list)
        {
            // Null and empty lists both hash to zero.
            if (list == null || !list.Any())
            {
                return 0;
            }

            // Overflow from the multiply wraps here instead of throwing.
            unchecked
            {
                var accHash = list[0].GetHashCode();

                for (var i = 1; i < list.Count; i++)
                {
                    // Precedence makes this (accHash * 397) ^ hash. Multiplying before each XOR
                    // makes the result depend on order, so [a, b] and [b, a] usually hash
                    // differently.
                    accHash = accHash * 397 ^ list[i].GetHashCode();
                }

                return accHash;
            }
        }
    }
}
