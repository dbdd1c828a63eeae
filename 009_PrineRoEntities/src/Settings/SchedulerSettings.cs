namespace PrineRo.Entities.Settings
{
    public class SchedulerSettings : BaseSettingsAsset
    {
        public bool DebugMode { get; set; }

        /// <summary>
        /// 0 is the default of an unset record.
        /// </summary>
        public int SchedulerMaxParallelExecutionsCount { get; set; }

        public int CountOfRangeResultKeyframes { get; set; }
    }
}
