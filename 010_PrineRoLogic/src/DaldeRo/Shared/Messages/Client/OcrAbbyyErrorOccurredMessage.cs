using System.IO;
using PrineRo.Logic.DaldeRo.Shared.Extensions;

namespace PrineRo.Logic.DaldeRo.Shared.Messages.Client
{
    [MessageCode(MessageCode.OcrAbbyyErrorOccurred)]
    public class OcrAbbyyErrorOccurredMessage : ClientMessage, IOcrResultMessage
    {
        /// <summary>
        /// Both texts are written with WriteString, so a null here may fail on Write, depending on
        /// that extension.
        /// </summary>
        public OcrAbbyyErrorOccurredMessage(string messageText, string detailsMessage)
        {
            MessageText = messageText;
            DetailsMessageText = detailsMessage;
        }

        public string MessageText { get; }
        public string DetailsMessageText { get; }
        
        /// <summary>
        /// The field order here must match Read: message text first, then details.
        /// </summary>
        public override void Write(BinaryWriter writer)
        {
            writer.WriteString(MessageText);
            writer.WriteString(DetailsMessageText);
        }

        /// <summary>
        /// Reads in the same order that Write wrote, so both methods must change together.
        /// </summary>
        public static OcrAbbyyErrorOccurredMessage Read(BinaryReader reader)
        {
            string messageText = reader.ReadString();
            string detailsMessage = reader.ReadString();
            return new OcrAbbyyErrorOccurredMessage(messageText, detailsMessage);
        }

        public override string ToString()
        {
            return $"{MessageText} ({DetailsMessageText})";
        }
    }
}
