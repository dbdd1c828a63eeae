namespace PrineRo.Models.Dictionaries.Library
{
	/// <summary>
	/// Closes a window with a window message, or kills its process.
	/// </summary>
	public enum CloseDesktopUIWindowMethod
	{
		SendWinMessage,
		ForceKillProcess
	}
}
