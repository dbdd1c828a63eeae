using PrineRo.Base.DB;
using PrineRo.DB.Manager.Upgrader.AuditDBUpgrader.Workers;
using PrineRo.DB.Manager.Upgrader.Abstractions;

namespace PrineRo.DB.Manager.Upgrader.AuditDBUpgrader
{
    public class AuditDBUpgrader : BaseUpgrader<IAuditDBContext>
    {
        public AuditDBUpgrader()
        {
            // Registration order does not matter: queries are grouped and sorted by version before
            // they run, and import upgrades are sorted too.
            RegisterUpgraders(new AuditDBUpgraderWorkerV8());
            RegisterUpgraders(new AuditDBUpgraderWorkerV17());
        }
    }
}
