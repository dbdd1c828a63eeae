namespace PrineRo.Logic.DaldeRo.Shared.Messages.Server
{
    /// <summary>
    /// Tells the client the screens have changed.
    /// </summary>
    public sealed class ScreensConfigurationMessage : ServerMessage
    {
        public ScreensConfigurationMessage(ScreensConfiguration screensConfiguration)
        {
            ScreensConfiguration = screensConfiguration;
        }

        public ScreensConfiguration ScreensConfiguration { get; }

        public override string ToString()
        {
            return ScreensConfiguration.ToString();
        }
    }
}
