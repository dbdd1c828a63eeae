using System.IO;
using Calvanix.Models.Actions.Results;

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

        public static void Write(this BinaryWriter writer, RangeResultCollection value)
        {
            writer.Write(value.IsFound);
        }

        public static void Write(this BinaryWriter writer, RangeTextResultCollection value)
        {
            writer.Write(value.IsFound);
        }

        public static void Write(this BinaryWriter writer, RangeNumberResultCollection value)
        {
            writer.Write(value.IsFound);
        }
    }
}
