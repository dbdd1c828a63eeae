namespace PrineRo.Models.Factories.DataFiles
{
    /// <summary>
    /// Reads one row at a time as string cells, shaped by the options.
    /// </summary>
    public interface IWorkbookReader
        : IBaseWorkbookReader
    {
        string[] ReadRow(WorkbookReadRowOptions options);
    }
}
