using System.Data.SQLite;
using PrineRo.DB.Manager.Upgrader.Abstractions;
using PrineRo.Entities.Settings;
using PrineRo.Base.DB;

namespace PrineRo.DB.Manager.Upgrader.SettingsDBUpgrader.Workers
{
    class SettingsDBUpgraderWorkerV15 : IDbUpgrader
    {
        public string UpgradeQuery()
        {
            // Each ALTER adds one column; the defaults fill existing rows, e.g.
            // PreviewRetentionPolicyNumber starts at 500.
            return @"ALTER TABLE RetentionSettings ADD IsUseScheduledRunsSettings boolean DEFAULT TRUE;"+
                "ALTER TABLE RetentionSettings ADD PreviewRetentionPolicyType integer DEFAULT 1;"+
                "ALTER TABLE RetentionSettings ADD PreviewRetentionPolicyNumber integer DEFAULT 500;"+
                "ALTER TABLE RetentionSettings ADD IsRemovePreviewRunVideo boolean DEFAULT TRUE;";
        }

        public void UpgradeExcel(OfficeOpenXml.ExcelPackage excel)
        {
           
        }

        public int Version
        {
            get { return 15; }
        }

        public bool IsExecuteVacuum
        {
            get { return false; }
        }
    }
}
