using System.IO;
using PrineRo.Logic.DaldeRo.Shared.Extensions;

namespace PrineRo.Logic.DaldeRo.Shared.Messages.Client
{
    [MessageCode(MessageCode.OcrAbbyyNotLicensed)]
    public class OcrAbbyyNotLicensedMessage : ClientMessage, IOcrResultMessage
    {
        /// <summary>
        /// Carries the license message and the details text, in that order on the wire.
        /// </summary>
        public OcrAbbyyNotLicensedMessage(string messageText, string detailsMessage)
        {
            MessageText = messageText;
            DetailsMessageText = detailsMessage;
        }

        public string MessageText { get; }
        public string DetailsMessageText { get; }
        
        /// <summary>
        /// The order must match Read; swapping it would exchange the two texts on the receiving
        /// side.
        /// </summary>
        public override void Write(BinaryWriter writer)
        {
            writer.WriteString(MessageText);
            writer.WriteString(DetailsMessageText);
        }

        public static OcrAbbyyNotLicensedMessage Read(BinaryReader reader)
        {
            string messageText = reader.ReadString();
            string detailsMessage = reader.ReadString();
            return new OcrAbbyyNotLicensedMessage(messageText, detailsMessage);
        }
        
        public override string ToString()
        {
            return $"{MessageText} ({DetailsMessageText})";
        }
    }
}
