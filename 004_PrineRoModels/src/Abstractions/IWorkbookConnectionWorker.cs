using PrineRo.Models.Factories.DataFiles;
using System;

namespace PrineRo.Models.Abstractions
{
    /// <summary>
    /// Workbook readers are created once and then named by the Guid of the returned reader.
    /// </summary>
    public interface IWorkbookConnectionWorker
    {
        IBaseWorkbookReader CreateWorkbookReader(string path, string separator);

        IBaseWorkbookReader GetWorkbookReader(Guid workbookReaderId);

        /// <summary>
        /// Returns one row as string cells, shaped by the read options.
        /// </summary>
        string[] ReadRow(Guid workbookReaderId, WorkbookReadRowOptions options);
    }
}
