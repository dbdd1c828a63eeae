using PrineRo.Base.DB;
using PrineRo.DB.Manager.Upgrader.Abstractions;
using PrineRo.DB.Manager.Upgrader.Common;

namespace PrineRo.DB.Manager.Upgrader.UsersDBUpgrader.Workers
{
    public class UsersDBUpgraderWorkerV17 : IDbUpgrader
    {
        /// <summary>
        /// Converts stored date columns in place through the Users session and returns an empty
        /// query, so no SQL runs afterwards.
        /// </summary>
        public string UpgradeQuery()
        {
            DateTimeOffsetUpgrader.Upgrade<IUsersDBSession>(DBSessionHelper.Users, "AccessToken", "DateCreation");
            DateTimeOffsetUpgrader.Upgrade<IUsersDBSession>(DBSessionHelper.Users, "AccessToken", "DateModify");
            DateTimeOffsetUpgrader.Upgrade<IUsersDBSession>(DBSessionHelper.Users, "ActiveDirectoryGroupRole", "DateCreation");
            DateTimeOffsetUpgrader.Upgrade<IUsersDBSession>(DBSessionHelper.Users, "ActiveDirectoryGroupRole", "DateModify");
            DateTimeOffsetUpgrader.Upgrade<IUsersDBSession>(DBSessionHelper.Users, "ActiveDirectoryUserRole", "DateCreation");
            DateTimeOffsetUpgrader.Upgrade<IUsersDBSession>(DBSessionHelper.Users, "ActiveDirectoryUserRole", "DateModify");
            DateTimeOffsetUpgrader.Upgrade<IUsersDBSession>(DBSessionHelper.Users, "LicenseToken", "DateCreation");
            DateTimeOffsetUpgrader.Upgrade<IUsersDBSession>(DBSessionHelper.Users, "LicenseToken", "DateModify");
            // Table and column names are passed as strings, so a renamed column here fails at
            // upgrade time, not at compile time.
            DateTimeOffsetUpgrader.Upgrade<IUsersDBSession>(DBSessionHelper.Users, "User", "DateCreation");
            DateTimeOffsetUpgrader.Upgrade<IUsersDBSession>(DBSessionHelper.Users, "User", "DateModify");
            DateTimeOffsetUpgrader.Upgrade<IUsersDBSession>(DBSessionHelper.Users, "UserActivityInfo", "DateLastActive");
            return "";
        }

        public void UpgradeExcel(OfficeOpenXml.ExcelPackage excel)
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
