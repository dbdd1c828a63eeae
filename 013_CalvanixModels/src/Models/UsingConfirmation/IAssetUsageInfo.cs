namespace Calvanix.Models.Models.UsingConfirmation
{
    /// <summary>
    /// What refers to an asset, shown before the asset is deleted.
    /// </summary>
    public interface IAssetUsageInfo
    {
    }
}
