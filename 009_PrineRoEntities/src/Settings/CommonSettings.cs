namespace PrineRo.Entities.Settings
{
    public class CommonSettings : BaseSettingsAsset
    {
        /// <summary>
        /// Both flags are false on a new record.
        /// </summary>
        public bool AreDefaultDashboardsCreated { get; set; }

        public bool AreDefaultReportsCreated { get; set; }
    }
}
