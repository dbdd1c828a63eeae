namespace PrineRo.OSX.Adapter.Daemon.Messages
{
	/// <summary>
	/// Carries no data, so receivers can tell only that user input failed, not which input or why.
	/// </summary>
	internal sealed class UserInputFailedMessage
	{
		public UserInputFailedMessage ()
		{
		}
	}
}
