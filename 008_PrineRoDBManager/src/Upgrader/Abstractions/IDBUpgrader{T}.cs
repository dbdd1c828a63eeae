using PrineRo.Base.DB;
using OfficeOpenXml;

namespace PrineRo.DB.Manager.Upgrader.Abstractions
{
    /// <summary>
    /// Brings a database folder, or an imported spreadsheet of a given version, up to the current
    /// version.
    /// </summary>
    public interface IDBUpgrader<T> where T: IBaseDBContext
    {
        void Upgrade(string dbFolder, string dbPassword);
        void UpgradeImport(ExcelPackage excel, int excelVersion);
    }
}
