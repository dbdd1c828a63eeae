namespace PrineRo.Models.Models.AutomationRuns.KeyframeMetaData
{
	/// <summary>
	/// What a keyframe's rectangle marks.
	/// </summary>
	public enum MetaDataTypeEnum
	{
		Result
	}
}
