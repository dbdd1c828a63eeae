using System.IO;
using PrineRo.Logic.DaldeRo.Shared.Extensions;

namespace PrineRo.Logic.DaldeRo.Shared.Messages.Client
{
    [MessageCode(MessageCode.OcrAbbyyMissingEngine)]
    public class OcrAbbyyMissingEngineMessage : ClientMessage, IOcrResultMessage
    {
        /// <summary>
        /// The message text is the only payload, so Read and Write each handle exactly one string.
        /// </summary>
        public OcrAbbyyMissingEngineMessage(string messageText)
        {
            MessageText = messageText;
        }

        public string MessageText { get; }
        
        /// <summary>
        /// The single string written here is the one that Read expects.
        /// </summary>
        public override void Write(BinaryWriter writer)
        {
            writer.WriteString(MessageText);
        }

        public static OcrAbbyyMissingEngineMessage Read(BinaryReader reader)
        {
            return new OcrAbbyyMissingEngineMessage(reader.ReadString());
        }

        public override string ToString()
        {
            return MessageText;
        }
    }
}
