namespace PrineRo.Entities.Settings
{
    /// <summary>
    /// Base of the settings records; each kind is one row in the settings database.
    /// </summary>
    public abstract class BaseSettingsAsset : BaseAsset
    {
    }
}
