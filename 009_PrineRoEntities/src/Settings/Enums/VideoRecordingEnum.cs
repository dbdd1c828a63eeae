namespace PrineRo.Entities.Settings.Enums
{
    /// <summary>
    /// Same order as the old model's values, so a cast keeps their meaning.
    /// </summary>
    public enum VideoRecordingEnum
    {
        NoVideo,
        Low,
        Medium,
        High
    }
}
