namespace PrineRo.Logic.DaldeRo.Shared.Messages.Internal
{
    /// <summary>
    /// The agent app has prepared its screens and is ready.
    /// </summary>
    public sealed class AgentReadyMessage
    {
        public AgentReadyMessage(ScreensConfiguration screensConfiguration)
        {
            ScreensConfiguration = screensConfiguration;
        }

        public ScreensConfiguration ScreensConfiguration { get; }

        public override string ToString()
        {
            return $"agent ready: {ScreensConfiguration}";
        }
    }
}
