using System;
using System.ComponentModel;

namespace PrineRo.Models.Constants
{
	/// <summary>
	/// Atempt status.
	/// </summary>
	[Flags]
	public enum CaseStatusEnum
	{
		/// <summary>
		/// Values are consecutive numbers, so each status should be compared as a single value.
		/// </summary>
		[Description("No status")]
		NoStatus = 0,
		Initializing = 1,
		Connecting = 2,
		Connected = 3,
		Running = 4,
		Passed = 5,
		Failed = 6,
		Timeout = 7,
		Inconclusive = 8,
		Cancelled = 9,
		Error = 10,
		Done = 11
	}
}
