using OfficeOpenXml;

namespace PrineRo.DB.Manager.Upgrader.Abstractions
{
    /// <summary>
    /// One upgrade step; Version orders the steps and the step applies its query to the database
    /// and its changes to a spreadsheet.
    /// </summary>
    public interface IDbUpgrader
    {
        string UpgradeQuery();

        void UpgradeExcel(ExcelPackage excel);

        int Version { get; }
        /// <summary>
        /// When true, the database is compacted after this step runs.
        /// </summary>
        bool IsExecuteVacuum { get; }
    }
}
