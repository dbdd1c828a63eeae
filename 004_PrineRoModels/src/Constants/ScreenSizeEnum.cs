using System.ComponentModel;
using PrineRo.Common.Components;

namespace PrineRo.Models.Constants
{
	/// <summary>
	/// Size gives the width and height, so 1366x768 means width 1366. Res0x0 has a Size with no
	/// arguments and keeps the native resolution. Order puts Native first.
	/// </summary>
	public enum ScreenSizeEnum
	{
		[Description("Native resolution"), Order(1), Size]
		Res0x0 = 0,
		[Description("640x480"), Order(2), Size(640, 480)]
		Res640x480,
		[Description("800x600"), Order(3), Size(800, 600)]
		Res800x600,
		[Description("1024x768"), Order(4), Size(1024, 768)]
		Res1024x768,
		[Description("1200x1080"), Order(5), Size(1200, 1080)]
		Res1200x1080,
		[Description("1280x720"), Order(6), Size(1280, 720)]
		Res1280x720,
		[Description("1280x768"), Order(7), Size(1280, 768)]
		Res1280x768,
		[Description("1280x800"), Order(8), Size(1280, 800)]
		Res1280x800,
		[Description("1366x768"), Order(9), Size(1366, 768)]
		Res1366x768,
		[Description("1440x900"), Order(10), Size(1440, 900)]
		Res1440x900,
		[Description("1600x900"), Order(11), Size(1600, 900)]
		Res1600x900,
		[Description("1920x1080"), Order(12), Size(1920, 1080)]
		Res1920x1080
	}
}
