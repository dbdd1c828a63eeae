namespace PrineRo.Logic.DaldeRo.Shared.Messages.Internal
{
    /// <summary>
    /// The agent app has failed and cannot go on.
    /// </summary>
    public sealed class AgentFailMessage
    {
        public AgentFailMessage(string reason)
        {
            Reason = reason;
        }

        public string Reason { get; }

        public override string ToString()
        {
            return $"agent failed: {Reason}";
        }
    }
}
