namespace PrineRo.Models.Dictionaries.Library
{
	/// <summary>
	/// Window state to apply.
	/// </summary>
	public enum UpdateDesktopUIWindowMethod
	{
		Maximize,
		Minimize,
		Restore
	}
}
