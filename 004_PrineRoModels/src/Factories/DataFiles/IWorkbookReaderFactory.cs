namespace PrineRo.Models.Factories.DataFiles
{
    /// <summary>
    /// Creates a reader for a file path; the separator is passed along with the path.
    /// </summary>
    public interface IWorkbookReaderFactory
    {
        IWorkbookReader New(string path, string separator);
    }
}
