namespace PrineRo.Entities.Settings
{
    public class CollaborationSettings : BaseSettingsAsset
    {
        /// <summary>
        /// bool defaults to false, so a new record has this off.
        /// </summary>
        public bool ForceSaveFlowComment { get; set; }
    }
}
