using PrineRo.Base.DB;
using PrineRo.DB.Manager.Upgrader.Abstractions;
using OfficeOpenXml;

namespace PrineRo.DB.Manager.Upgrader.RevisionHistoryDBUpgrader.Workers
{
    public class RevisionHistoryDBUpgraderWorkerV18 : IDbUpgrader
    {
        public string UpgradeQuery()
        {
            // Adds the nullable OcrEngineMode column; existing revisions get NULL.
            return "ALTER TABLE FlowInfoRevision ADD OcrEngineMode integer;";
        }

        public void UpgradeExcel(ExcelPackage excel)
        {
           
        }

        public int Version
        {
            get { return 18; }
        }

        public bool IsExecuteVacuum
        {
            get { return false; }
        }
    }
}
