namespace PrineRo.Entities.AssetsDBTypes
{
    /// <summary>
    /// Marks a record stored in the automation-run database.
    /// </summary>
    public interface IAutomationRunsDBAsset
    {
    }
}
