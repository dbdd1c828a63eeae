using System.IO;
using Calvanix.Models.Actions.Results;
using PrineRo.Logic.DaldeRo.Shared.Extensions;

namespace PrineRo.Logic.DaldeRo.Shared.Messages.Client
{
    [MessageCode(MessageCode.OcrFindResult)]
    public sealed class OcrFindResultMessage : ClientMessage, IOcrResultMessage
    {
        public OcrFindResultMessage(RangeResultCollection result)
        {
            Result = result;
        }

        public RangeResultCollection Result { get; }

        /// <summary>
        /// The collection is serialized by the Write overload for RangeResultCollection; Read must
        /// use the matching reader extension.
        /// </summary>
        public override void Write(BinaryWriter writer)
        {
            writer.Write(Result);
        }

        public static OcrFindResultMessage Read(BinaryReader reader)
        {
            return new OcrFindResultMessage(reader.ReadRangeResultCollection());
        }

        /// <summary>
        /// Only IsFound is shown, so Result must not be null when this is logged.
        /// </summary>
        public override string ToString()
        {
            return $"[OCR Find Result]: {Result.IsFound}";
        }
    }
}
