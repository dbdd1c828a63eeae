using System.ComponentModel;
using PrineRo.Common.Components;

namespace PrineRo.Models.Constants
{
	/// <summary>
	/// Low and Medium are marked unavailable, so only No video and High quality are offered.
	/// </summary>
	public enum VideoRecordingEnum
	{
		[Description("No video")]
		NoVideo,
		[IsAvailable(false)]
		[Description("Low quality")]
		LowQuality,
		[IsAvailable(false)]
		[Description("Medium quality")]
		MediumQuality,
		[Description("High quality")]
		HighQuality
	}
}
