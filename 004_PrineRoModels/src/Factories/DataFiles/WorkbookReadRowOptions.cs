namespace PrineRo.Models.Factories.DataFiles
{
    /// <summary>
    /// Options for reading one row of a workbook.
    /// </summary>
    public class WorkbookReadRowOptions
    {
    }
}
