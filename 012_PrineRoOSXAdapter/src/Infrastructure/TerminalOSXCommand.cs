namespace PrineRo.OSX.Adapter.Infrastructure
{
	/// <summary>
	/// The Enable strings end at the setting name with no value, while each Disable string ends in
	/// 0, so the restore value has to be appended before one of them runs. A value of 0 switches
	/// the feature off.
	/// </summary>
	internal static class TerminalOSXCommand
	{
		/// <summary>
		/// Turns off hard drive sleeping when computer is set to sleep
		/// </summary>
		public const string DisableDiskSleep = "pmset disksleep 0";

		/// <summary>
		/// Turns off the screen turning off when computer is first set to sleep
		/// </summary>
		public const string DisableDisplaySleep = "pmset displaysleep 0";

		/// <summary>
		/// Stops the automatic sleeping feature of the computer
		/// </summary>
		public const string DisableSleep = "pmset sleep 0";

		/// <summary>
		/// Turns screensavers off
		/// </summary>
		public const string DisableScreensaver = "defaults -currentHost write com.apple.screensaver idleTime 0";

		/// <summary>
		/// Returns hard drive sleeping to default behavior
		/// </summary>
		public const string EnableDiskSleep = "pmset disksleep";

		/// <summary>
		/// Returns normal screen shut off behavior
		/// </summary>
		public const string EnableDisplaySleep = "pmset displaysleep";

		/// <summary>
		/// Returns normal automatic computer sleep behavior
		/// </summary>
		public const string EnableSleep = "pmset sleep";

		/// <summary>
		/// Returns screensavers behavior to normal timing
		/// </summary>
		public const string EnableScreensaver = "defaults -currentHost write com.apple.screensaver idleTime";
	}
}
