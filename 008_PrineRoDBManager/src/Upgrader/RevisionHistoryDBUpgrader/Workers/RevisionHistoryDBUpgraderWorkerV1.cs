using System;
using System.Data.SQLite;
using PrineRo.DB.Manager.Upgrader.Abstractions;
using OfficeOpenXml;

namespace PrineRo.DB.Manager.Upgrader.RevisionHistoryDBUpgrader.Workers
{
    class RevisionHistoryDBUpgraderWorkerV1 : IDbUpgrader
    {
        public string UpgradeQuery()
        {
            // Existing rows get NULL for IsExpanded, since no default is given.
            return "ALTER TABLE FlowPropertyRevision ADD IsExpanded boolean;";
        }

        public void UpgradeExcel(ExcelPackage excel)
        {
        }

        public int Version
        {
            get { return 1; }
        }

        public bool IsExecuteVacuum
        {
            get
            {
                return false;
            }
        }
    }
}
