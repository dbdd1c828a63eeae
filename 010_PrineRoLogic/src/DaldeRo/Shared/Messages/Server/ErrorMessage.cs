using System.IO;
using PrineRo.Logic.DaldeRo.Shared.Extensions;

namespace PrineRo.Logic.DaldeRo.Shared.Messages.Server
{
    [MessageCode(MessageCode.Error)]
    public sealed class ErrorMessage : ServerMessage
    {
        public ErrorMessage(string messageText)
        {
            MessageText = messageText;
        }

        public string MessageText { get; }

        public override void Write(BinaryWriter writer)
        {
            writer.WriteString(MessageText);
        }

        public static ErrorMessage Read(BinaryReader reader)
        {
            return new ErrorMessage(reader.ReadString());
        }

        public override string ToString()
        {
            return MessageText;
        }
    }
}
