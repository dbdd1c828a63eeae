using PrineRo.Base.DB;
using PrineRo.DB.Manager.Upgrader.Abstractions;
using PrineRo.DB.Manager.Upgrader.SettingsDBUpgrader.Workers;

namespace PrineRo.DB.Manager.Upgrader.SettingsDBUpgrader
{
    public class SettingsDBUpgrader : BaseUpgrader<ISettingsDBContext>
    {
        /// <summary>
        /// Registers the V15 and V18 workers for the settings database.
        /// </summary>
        public SettingsDBUpgrader()
        {
            RegisterUpgraders<SettingsDBUpgraderWorkerV15>(new SettingsDBUpgraderWorkerV15());
            RegisterUpgraders<SettingsDBUpgraderWorkerV18>(new SettingsDBUpgraderWorkerV18());
        }
    }
}
