using System.IO;

namespace PrineRo.Logic.DaldeRo.Shared.Extensions
{
    public static class BinaryWriterExtensions
    {
        /// <summary>
        /// Writes in the format BinaryReader.ReadString reads; null is written as an empty string.
        /// </summary>
        public static void WriteString(this BinaryWriter writer, string value)
        {
            writer.Write(value ?? string.Empty);
        }
    }
}
