using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PrineRo.Common.Global.Logging;
using PrineRo.Base.DB;
using PrineRo.Common.Extensions;
using OfficeOpenXml;

namespace PrineRo.DB.Manager.Upgrader.Abstractions
{
    public abstract class BaseUpgrader<T> : IDBUpgrader<T> where T : IBaseDBContext
    {
        private static readonly ILog Logger = AppLogger.GetForCurrentClass();

        private static bool isUpgradeStarted;
        private static int DBVersion
        {
            get
            {
                return PrineRo.DB.SQLite.SQLiteContext.DB_VERSION;
            }
        }
        private List<IDbUpgrader> upgraders;

        protected BaseUpgrader()
        {
            upgraders = new List<IDbUpgrader>();
        }

        public void Upgrade(string dbFolder, string dbPassword)
        {
            ExecuteWithDbContext(dbContext =>
            {
                var currentDbVersion = dbContext.GetDbVersion(dbFolder, dbPassword);
                // A database already at or past DBVersion is left untouched, even if workers with
                // higher numbers are registered.
                if (currentDbVersion >= DBVersion)
                {
                    return;
                }

                if (!isUpgradeStarted)
                {
                    isUpgradeStarted = true;
                }

                List<IDbUpgrader> upgradersToRun = GetUpgradersToRun(currentDbVersion);
                var upgradeQueries = GetUpgradeQueries(currentDbVersion, upgradersToRun);

                foreach (var upgradeQuery in upgradeQueries)
                {
                    dbContext.ExecuteScript(dbFolder, dbPassword, upgradeQuery, false);
                }

                // Vacuum runs once after all scripts, only if some worker being applied asks for
                // it.
                if (upgradersToRun.Any(e => e.IsExecuteVacuum))
                {
                    dbContext.ExecuteVacuum(dbFolder, dbPassword);
                }                
            });
        }

        public void UpgradeImport(ExcelPackage excel, int excelVersion)
        {
            // Spreadsheets already at DBVersion skip all workers; older ones run each newer
            // worker's UpgradeExcel in version order.
            if (DBVersion == excelVersion)
            {
                return;
            }

            upgraders.Where(e  => e.Version > excelVersion).OrderBy(e => e.Version).ForEach(e => e.UpgradeExcel(excel));
        }

        private List<IDbUpgrader>  GetUpgradersToRun(int currentVersion)
        {
            return upgraders.Where(e => e.Version > currentVersion).ToList();
        }

        private IEnumerable<string> GetUpgradeQueries(int currentVersion, List<IDbUpgrader> upgradersToRun)
        {
            if (upgradersToRun == null || !upgradersToRun.Any())
            {
                return Enumerable.Empty<string>();
            }

            // Workers sharing a version are merged into one script, so the DBUpdate row is written
            // once per version, in ascending order.
            var versions = upgradersToRun.GroupBy(e => e.Version).OrderBy(e => e.Key)
                .ToArray();
            var prevVersion = currentVersion;
            return versions.Select(upgragersOneVersion =>
            {
                int version = upgragersOneVersion.Key;
                var queryBuilder = new StringBuilder();
                upgragersOneVersion.Select(upgrader => upgrader.UpgradeQuery()).Where(e => !e.IsNullOrWhiteSpace())
                    .ForEach(e => queryBuilder.AppendLine(e));
                // Each script ends by replacing the single DBUpdate row, so a script that fails
                // leaves the last fully applied version recorded. Example: from 5 with workers 8
                // and 17, two scripts record "Updated from version 5" then "from version 8".
                queryBuilder.AppendLine(GetUpdateVersion(prevVersion, version));
                // Captured and mutated inside a lazy Select, so the sequence must be enumerated
                // once, in order, for the "from" versions to be right.
                prevVersion = version;
                return queryBuilder.ToString();
            });
        }

        protected void RegisterUpgraders<TUpgrader>(TUpgrader upgrader) where TUpgrader : IDbUpgrader
        {
            upgraders.Add(upgrader);
        }

        private static void ExecuteWithDbContext(Action<T> action)
        {
            try
            {
                var dbContext = DBContainer.Get<T>();
                if (dbContext == null)
                {
                    Logger.Error("Could not create DB Context.");
                    return;
                }
                action.Invoke(dbContext);
            }
            catch (Exception e)
            {
                Logger.Error(e, $"Could not create DB Context.");
            }
        }

        private static string GetUpdateVersion(int oldVersion, int newVersion) =>
            $"Delete From DBUpdate;{Environment.NewLine}" +
            $"Insert into DBUpdate Values ('{Guid.NewGuid()}', {newVersion}, '{DateTimeOffset.Now:yyyy-MM-dd HH:mm:ss}'," +
            $" 'Updated from version {oldVersion}');";
    }
}
