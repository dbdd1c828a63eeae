using PrineRo.DB.Manager.Upgrader.Abstractions;
using OfficeOpenXml;

namespace PrineRo.DB.Manager.Upgrader.KeyframeDBUpgrader.Workers
{
    public class KeyframeDBUpgraderWorkerV12 : IDbUpgrader
    {
        public int Version => 12;
        public bool IsExecuteVacuum => false;

        public void UpgradeExcel(ExcelPackage excel)
        {
        }

        /// <summary>
        /// Adds the block title column; the V3 run upgrader fills it with an empty string when it
        /// copies keyframes here.
        /// </summary>
        public string UpgradeQuery()
        {
            return "ALTER TABLE AutomationRunItemKeyframe ADD BlockTitle TEXT;";
        }
    }
}
