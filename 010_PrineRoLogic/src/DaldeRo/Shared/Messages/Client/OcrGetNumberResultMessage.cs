using System.IO;
using Calvanix.Models.Actions.Results;
using PrineRo.Logic.DaldeRo.Shared.Extensions;

namespace PrineRo.Logic.DaldeRo.Shared.Messages.Client
{
    [MessageCode(MessageCode.OcrGetNumberResult)]
    public sealed class OcrGetNumberResultMessage : ClientMessage, IOcrResultMessage
    {
        public OcrGetNumberResultMessage(RangeNumberResultCollection result)
        {
            Result = result;
        }

        public RangeNumberResultCollection Result { get; }

        /// <summary>
        /// Serialized through the RangeNumberResultCollection overload, which must pair with
        /// ReadRangeNumberResultCollection.
        /// </summary>
        public override void Write(BinaryWriter writer)
        {
            writer.Write(Result);
        }

        public static OcrGetNumberResultMessage Read(BinaryReader reader)
        {
            return new OcrGetNumberResultMessage(reader.ReadRangeNumberResultCollection());
        }

        /// <summary>
        /// Shows only IsFound, which requires a non-null Result.
        /// </summary>
        public override string ToString()
        {
            return $"[Get Number Result]: {Result.IsFound}";
        }
    }
}
