using System;
using PrineRo.DB.Manager.Upgrader.Abstractions;
using PrineRo.DB.Manager.Upgrader.Common;
using OfficeOpenXml;

namespace PrineRo.DB.Manager.Upgrader.MainDbUpgrader.Workers
{
    /// <summary>
    /// Converts stored date values in the listed columns through DateTimeOffsetUpgrader, working on
    /// the main database session directly.
    /// </summary>
    public class MainDBUpgraderWorkerV17 : IDbUpgrader
    {
        public string UpgradeQuery()
        {
            DateTimeOffsetUpgrader.Upgrade(DBSessionHelper.Main,
                "ReportCommonFilter", "CustomRangeFrom");

            DateTimeOffsetUpgrader.Upgrade(DBSessionHelper.Main,
                "ReportCommonFilter", "CustomRangeTo");

            DateTimeOffsetUpgrader.Upgrade(DBSessionHelper.Main,
                "ScheduleInfo", "LastRunTime");
            
            // Nothing is left for the caller to execute as SQL.
            return "";
        }

        public void UpgradeExcel(ExcelPackage excel)
        {
        }

        public int Version => 17;

        public bool IsExecuteVacuum => false;
    }
}
