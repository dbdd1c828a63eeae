namespace PrineRo.Models.Abstractions
{
    /// <summary>
    /// Adds handling of untyped response objects to the workbook contract.
    /// </summary>
    public interface IWorkbookClientConnectionWorker 
        : IWorkbookConnectionWorker
    {
        void ProcessResponse(object obj);
    }
}
