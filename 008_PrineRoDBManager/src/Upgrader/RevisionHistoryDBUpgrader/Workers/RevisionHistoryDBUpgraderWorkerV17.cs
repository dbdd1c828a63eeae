using PrineRo.Base.DB;
using PrineRo.DB.Manager.Upgrader.Abstractions;
using PrineRo.DB.Manager.Upgrader.Common;
using OfficeOpenXml;

namespace PrineRo.DB.Manager.Upgrader.RevisionHistoryDBUpgrader.Workers
{
    public class RevisionHistoryDBUpgraderWorkerV17 : IDbUpgrader
    {
        public string UpgradeQuery()
        {
            // Converts both revision date tables in place and returns an empty query.
            DateTimeOffsetUpgrader.Upgrade<IRevisionHistoryDBSession>(DBSessionHelper.Revision, "LDateRevision", "Value");
            DateTimeOffsetUpgrader.Upgrade<IRevisionHistoryDBSession>(DBSessionHelper.Revision, "LDateTimeRevision", "Value");
            return "";
        }

        public void UpgradeExcel(ExcelPackage excel)
        {
           
        }

        public int Version
        {
            get { return 17; }
        }

        public bool IsExecuteVacuum
        {
            get { return false; }
        }
    }
}
