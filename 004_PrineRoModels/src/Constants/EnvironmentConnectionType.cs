using PrineRo.Common.Components;
using System.ComponentModel;

namespace PrineRo.Models.Constants
{
	/// <summary>
	/// Stored values start at 1. Order sets the list position, and Local comes last and is hidden
	/// because it is marked unavailable.
	/// </summary>
	public enum EnvironmentConnectionType
	{
		[Description("Remote (Agent)")]
		[Order(0)]
		RemoteAgent = 1,
		[Description("Local")]
		[Order(5)]
		[IsAvailable(false)]
		Local = 2,
		[Description("Web Only - Sauce Labs")]
		[Order(3)]
		SauceLabs = 3,
		[Description("Web Only - Selenium Grid")]
		[Order(2)]
		SeleniumGrid = 4,
		[Description("Web Only - Browser Stack")]
		[Order(4)]
		BrowserStack = 5
	}
}
