using System;

namespace PrineRo.Common.Extensions
{
    public static class ArrayExtensions
    {
        /// <summary>
        /// Bytes are copied in the machine's native byte order, four per int.
        /// </summary>
        public static byte[] ToByteArray(this int[] source)
        {
            var result = new byte[source.Length * 4/*(capacity = sizeof(int))*/];
            Buffer.BlockCopy(source, 0, result, 0, result.Length);
            return result;
        }

        /// <summary>
        /// The source length must be a multiple of 4. Otherwise BlockCopy has more bytes to copy
        /// than the result array can hold.
        /// </summary>
        public static int[] ToIntArray(this byte[] source)
        {
            var result = new int[source.Length / 4];
            Buffer.BlockCopy(source, 0, result, 0, source.Length);
            return result;
        }
    }
}
