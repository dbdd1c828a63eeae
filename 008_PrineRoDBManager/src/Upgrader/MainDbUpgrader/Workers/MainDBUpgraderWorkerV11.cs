using PrineRo.DB.Manager.Upgrader.Abstractions;
using OfficeOpenXml;

namespace PrineRo.DB.Manager.Upgrader.MainDbUpgrader.Workers
{
    public class MainDBUpgraderWorkerV11 : IDbUpgrader
    {
        #region - IDBUpdater Impl -

        /// <summary>
        /// Browser records with value 5 are moved to Browser 1 and given BrowserVersion '49'.
        /// </summary>
        public string UpgradeQuery()
        {
            return @"UPDATE EnvironmentBrowserStack SET Browser = 1,
BrowserVersion = '49' WHERE Browser = 5;";
        }

        public void UpgradeExcel(ExcelPackage excel)
        {
         
        }
        
        public int Version => 11;

        public bool IsExecuteVacuum => false;

        #endregion
    }
}
