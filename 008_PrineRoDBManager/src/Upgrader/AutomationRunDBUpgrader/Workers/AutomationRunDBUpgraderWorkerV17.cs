using PrineRo.DB.Manager.Upgrader.Abstractions;
using PrineRo.DB.Manager.Upgrader.Common;
using OfficeOpenXml;

namespace PrineRo.DB.Manager.Upgrader.AutomationRunDBUpgrader.Workers
{
    public class AutomationRunDBUpgraderWorkerV17 : IDbUpgrader
    {
        /// <summary>
        /// Updates are run directly inside the session, so the returned script is empty.
        /// </summary>
        public string UpgradeQuery()
        {
            DateTimeOffsetUpgrader.Upgrade(DBSessionHelper.AutomationRun, "AutomationRun", "CreatedAt");
            DateTimeOffsetUpgrader.Upgrade(DBSessionHelper.AutomationRun, "AutomationRunItem", "FirstFrameTimeStamp");
            return "";
        }

        public void UpgradeExcel(ExcelPackage excel)
        {
        }
        
        public int Version => 17;
        public bool IsExecuteVacuum => false;
    }
}
