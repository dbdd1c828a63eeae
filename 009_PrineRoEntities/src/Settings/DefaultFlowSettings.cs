using PrineRo.Common.BusinessEntites;
using PrineRo.Entities.Settings.Enums;

namespace PrineRo.Entities.Settings
{
    /// <summary>
    /// Values a new flow starts with.
    /// </summary>
    public class DefaultFlowSettings : BaseSettingsAsset
    {
        public int TimeoutSeconds { get; set; }

        public VideoRecordingEnum VideoQuality { get; set; }

        public OcrEngine OcrEngineMode { get; set; }
    }
}
