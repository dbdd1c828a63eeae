using System.IO;
using Calvanix.Models.Actions.Results;

namespace PrineRo.Logic.DaldeRo.Shared.Extensions
{
    public static class BinaryReaderExtensions
    {
        public static RangeResultCollection ReadRangeResultCollection(this BinaryReader reader)
        {
            return new RangeResultCollection { IsFound = reader.ReadBoolean() };
        }

        public static RangeTextResultCollection ReadRangeTextResultCollection(this BinaryReader reader)
        {
            return new RangeTextResultCollection { IsFound = reader.ReadBoolean() };
        }

        public static RangeNumberResultCollection ReadRangeNumberResultCollection(this BinaryReader reader)
        {
            return new RangeNumberResultCollection { IsFound = reader.ReadBoolean() };
        }
    }
}
