using PrineRo.DB.Manager.Upgrader.Abstractions;

namespace PrineRo.DB.Manager.Upgrader.SettingsDBUpgrader.Workers
{
    /// <summary>
    /// Adds the nullable OcrEngineMode column to default flow settings; existing rows get NULL.
    /// </summary>
    public class SettingsDBUpgraderWorkerV18 : IDbUpgrader
    {
        public string UpgradeQuery()
        {
            return $@"ALTER TABLE DefaultFlowSettings ADD OcrEngineMode integer;";
        }

        public void UpgradeExcel(OfficeOpenXml.ExcelPackage excel)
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
