namespace PrineRo.Logic.DaldeRo.Shared.Messages.Server
{
    public sealed class ErrorMessage : ServerMessage
    {
        public ErrorMessage(string messageText)
        {
            MessageText = messageText;
        }

        public string MessageText { get; }

        public override string ToString()
        {
            return MessageText;
        }
    }
}
