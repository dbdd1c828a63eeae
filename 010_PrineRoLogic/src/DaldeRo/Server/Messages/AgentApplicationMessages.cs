using PrineRo.Logic.DaldeRo.Shared;

namespace PrineRo.Logic.DaldeRo.Server.Messages
{
    public sealed class StartAgentApplicationMessage
    {
        public StartAgentApplicationMessage(GraphicsSettings graphicsSettings)
        {
            GraphicsSettings = graphicsSettings;
        }

        public GraphicsSettings GraphicsSettings { get; }
    }

    public sealed class RestartAgentApplicationMessage
    {
    }

    public sealed class StopAgentApplicationMessage
    {
        public StopAgentApplicationMessage(string sender)
        {
            Sender = sender;
        }

        /// <summary>
        /// Who asked for the stop.
        /// </summary>
        public string Sender { get; }
    }
}
