using PrineRo.Entities.Settings.Enums;

namespace PrineRo.Entities.Settings
{
    /// <summary>
    /// How long run results and videos are kept, for scheduled runs and for preview runs.
    /// </summary>
    public class RetentionSettings : BaseSettingsAsset
    {
        public RetentionPoliciesEnum RetentionPolicyType { get; set; }

        public int RetentionPolicyNumber { get; set; }

        public int ReruningRetentionPolicyInSecond { get; set; }

        public bool IsRemoveRunVideo { get; set; }

        public int RemovePassedVideoOlderThenInSeconds { get; set; }

        public bool IsUseScheduledRunsSettings { get; set; }

        public RetentionPoliciesEnum PreviewRetentionPolicyType { get; set; }

        public int PreviewRetentionPolicyNumber { get; set; }

        public bool IsRemovePreviewRunVideo { get; set; }
    }
}
