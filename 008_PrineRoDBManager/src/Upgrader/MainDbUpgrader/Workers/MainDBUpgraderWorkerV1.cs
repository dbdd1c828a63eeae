using System;
using PrineRo.DB.Manager.Upgrader.Abstractions;
using OfficeOpenXml;

namespace PrineRo.DB.Manager.Upgrader.MainDbUpgrader.Workers
{
    internal class MainDBUpgraderWorkerV1 : IDbUpgrader
    {
        public string UpgradeQuery()
        {
            // Rows that already exist get NULL in the new IsExpanded column.
            return "ALTER TABLE FlowPropertyInfo ADD IsExpanded boolean;";
        }

        public void UpgradeExcel(ExcelPackage excel)
        {

        }

        public int Version => 1;

        public bool IsExecuteVacuum => false;
    }
}
