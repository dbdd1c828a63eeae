using PrineRo.Common.Constants;
using PrineRo.DB.Manager.Upgrader.Abstractions;
using OfficeOpenXml;
using System.Text;
using PrineRo.Common.Global.Logging;
using PrineRo.DB.Manager.UnitsOfWork;
using PrineRo.Entities.Environments;
using System;
using Calvanix.Common.Constants;
using PrineRo.Common.Extensions;
using Calvanix.Common.Helpers;

namespace PrineRo.DB.Manager.Upgrader.MainDbUpgrader.Workers
{
    public class MainDBUpgraderWorkerV8 : IDbUpgrader
    {
        private static readonly ILog logger = AppLogger.GetForCurrentClass();

        /// <summary>
        /// Adds the hash column and, per agent, writes the encrypted password and its hash; an
        /// agent with no password gets the fixed unsafe hash.
        /// </summary>
        public string UpgradeQuery()
        {
            var queries = new StringBuilder();
            var environmentAgent = EnvironmentUnitOfWork.Get<EnvironmentAgent>();
            // With no agents only the column is added.
            if (environmentAgent != null)
                foreach (var entry in environmentAgent)
                {
                    try
                    {
                        var pass = entry.Password ?? string.Empty;
                        var passHash = GlobalConstants.AgentUnsafePasswordHash;
                        if (pass.NotIsNullOrEmpty())
                        {
                            pass = CryptoUnicode.Encrypt(pass);
                            // The hash is taken of the encrypted text, not the plain password.
                            passHash = Crypto.GetHashCode(pass);
                        }
                        queries.Append(string.Format(" UPDATE EnvironmentAgent SET (Password, PasswordHash)=(\"{0}\", '{1}') WHERE Id='{2}';", pass, passHash, entry.Id));
                    }
                    catch (Exception e)
                    {
                        logger.Error(e, $"Could not encryption pass for {entry.Title ?? "title.empty"}:{entry.HostName ?? "hostname.empty"} Id:{entry.Id}");
                    }
                }

            // The column is added before the updates in the same script, since they write to it.
            return $"ALTER TABLE EnvironmentAgent ADD PasswordHash uniqueidentifier; {queries}";
        }

        public void UpgradeExcel(ExcelPackage excel)
        {
        }

        public int Version => 8;
        public bool IsExecuteVacuum => false;
    }
}
