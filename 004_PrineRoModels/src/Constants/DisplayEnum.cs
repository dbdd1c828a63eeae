using System.ComponentModel;

namespace PrineRo.Models.Constants
{
	/// <summary>
	/// The index starts at 0 for the primary display, while the labels count from 1.
	/// </summary>
	public enum DisplayEnum
	{
		[Description("Display 1 (Primary)")]
		Primary,
		[Description("Display 2 (Secondary)")]
		Display2,
		[Description("Display 3")]
		Display3
	}
}
