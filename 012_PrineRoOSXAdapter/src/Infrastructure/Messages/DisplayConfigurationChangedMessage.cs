namespace PrineRo.OSX.Adapter.Infrastructure.Messages
{
    /// <summary>
    /// Sent to the adapter actor whenever macOS reports a display reconfiguration.
    /// </summary>
    internal sealed class DisplayConfigurationChangedMessage
    {
        public DisplayConfigurationChangedMessage()
        {
        }
    }
}
