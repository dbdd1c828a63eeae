using PrineRo.DB.Manager.Upgrader.Abstractions;
using PrineRo.DB.Manager.Upgrader.Common;
using OfficeOpenXml;

namespace PrineRo.DB.Manager.Upgrader.AuditDBUpgrader.Workers
{
    public class AuditDBUpgraderWorkerV17 : IDbUpgrader
    {
        public string UpgradeQuery()
        {
            // Converts the existing DateUsage column in place rather than returning SQL; the empty
            // string makes the base class emit only the version bump for 17.
            DateTimeOffsetUpgrader.Upgrade(DBSessionHelper.Audit, "EnvironmentUsageInfo", "DateUsage");
            return "";
        }

        public void UpgradeExcel(ExcelPackage excel)
        {
        }

        public int Version => 17;

        public bool IsExecuteVacuum => false;
    }
}
