using System.IO;

namespace PrineRo.Common.Extensions
{
    public static class BinaryWriterExtensions
    {
        /// <summary>
        /// Only IOException raised while disposing is swallowed. Any other exception still
        /// propagates.
        /// </summary>
        public static void IgnoreIOExceptionsDispose(this BinaryWriter writer)
        {
            try
            {
                writer.Dispose();
            }
            catch (IOException)
            {
            }
        }
    }
}
