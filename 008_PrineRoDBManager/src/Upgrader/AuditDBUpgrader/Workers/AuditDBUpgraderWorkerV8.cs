using PrineRo.DB.Manager.Upgrader.Abstractions;
using OfficeOpenXml;

namespace PrineRo.DB.Manager.Upgrader.AuditDBUpgrader.Workers
{
    public class AuditDBUpgraderWorkerV8 : IDbUpgrader
    {
        /// <summary>
        /// Creates the usage table with nullable ScheduleId and UserId, so rows may carry neither;
        /// the indexes back lookups by environment, schedule, user and date.
        /// </summary>
        public string UpgradeQuery() =>
@"   
                    CREATE TABLE EnvironmentUsageInfo (
                        Id                   uniqueidentifier NOT NULL  ,
	                    EnvironmentId        uniqueidentifier NOT NULL  ,
	                    ScheduleId           uniqueidentifier  ,
	                    UserId               uniqueidentifier  ,
	                    UsageType            integer  ,
	                    DateUsage            datetimeoffset  ,
	                    CONSTRAINT Pk_EnvironmentUsageInfo PRIMARY KEY ( Id )
                    );

                    CREATE INDEX idx_EnvironmentUsage_EnvironmentId ON EnvironmentUsageInfo ( EnvironmentId );
                    CREATE INDEX idx_EnvironmentUsage_ScheduleId ON EnvironmentUsageInfo ( ScheduleId );
                    CREATE INDEX idx_EnvironmentUsage_UserId ON EnvironmentUsageInfo ( UserId );
                    CREATE INDEX idx_EnvironmentUsage_DateUsage ON EnvironmentUsageInfo ( DateUsage );";

        public void UpgradeExcel(ExcelPackage excel)
        {
        }

        public int Version => 8;

        public bool IsExecuteVacuum => false;
    }
}
