namespace PrineRo.Entities.CustomBlocks
{
    /// <summary>
    /// Has only the Id from BaseAsset; the type name gives the table.
    /// </summary>
    public class CustomBlockHierarchy : BaseAsset
    {
    }
}
