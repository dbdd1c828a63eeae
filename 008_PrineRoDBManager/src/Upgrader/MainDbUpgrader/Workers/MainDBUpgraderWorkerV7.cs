using PrineRo.DB.Manager.Upgrader.Abstractions;
using OfficeOpenXml;

namespace PrineRo.DB.Manager.Upgrader.MainDbUpgrader.Workers
{
    public class MainDBUpgraderWorkerV7 : IDbUpgrader
    {
        /// <summary>
        /// Moves Safari on macOS environments to a fixed OS and browser version unless they already
        /// use one of the two accepted OS versions.
        /// </summary>
        public string UpgradeQuery()
        {
            return $@"
UPDATE EnvironmentSauceLab
	SET (BrowserVersion, OSVersion)=(""latest"", ""Mojave 10.14"")
WHERE OSVersion<> ""Mojave 10.14"" and OSVersion<> ""High Sierra 10.13"" and OSType = 1 and Browser = 6;

UPDATE EnvironmentBrowserStack
    SET(BrowserVersion, OSVersion) = (""12"", ""Mojave 10.14"")
WHERE OSVersion<> ""Mojave 10.14"" and OSVersion<> ""High Sierra 10.13"" and OSType = 1 and Browser = 6;
            ";
        }

        public void UpgradeExcel(ExcelPackage excel)
        {
        }

        public int Version => 7;
        public bool IsExecuteVacuum => false;
    }
}
