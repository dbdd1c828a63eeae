namespace PrineRo.Entities.Cases
{
    /// <summary>
    /// Has only the Id from BaseAsset; the type name gives the table.
    /// </summary>
    public class CaseHierarchy : BaseAsset
    {
    }
}
