namespace PrineRo.Entities.UIElements.Desktop
{
    /// <summary>
    /// No members beyond BaseAsset; only its Id is carried.
    /// </summary>
    public class DesktopElementHierarchy : BaseAsset
    {
    }
}
