using System.IO;
using Calvanix.Models.Actions.Results;
using PrineRo.Logic.DaldeRo.Shared.Extensions;

namespace PrineRo.Logic.DaldeRo.Shared.Messages.Client
{
    [MessageCode(MessageCode.OcrGetTextResult)]
    public sealed class OcrGetTextResultMessage : ClientMessage, IOcrResultMessage
    {
        public OcrGetTextResultMessage(RangeTextResultCollection result)
        {
            Result = result;
        }

        public RangeTextResultCollection Result { get; }
        
        /// <summary>
        /// Serialized through the RangeTextResultCollection overload, which must pair with
        /// ReadRangeTextResultCollection.
        /// </summary>
        public override void Write(BinaryWriter writer)
        {
            writer.Write(Result);
        }

        public static OcrGetTextResultMessage Read(BinaryReader reader)
        {
            return new OcrGetTextResultMessage(reader.ReadRangeTextResultCollection());
        }

        /// <summary>
        /// Shows only IsFound, which requires a non-null Result.
        /// </summary>
        public override string ToString()
        {
            return $"[Get Text Result]: {Result.IsFound}";
        }
    }
}
