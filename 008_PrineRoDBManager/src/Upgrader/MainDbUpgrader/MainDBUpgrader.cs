using PrineRo.Common.Global.Logging;
using PrineRo.AutomationStudio.Common;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Upgrader.Abstractions;
using PrineRo.DB.Manager.Upgrader.MainDbUpgrader.Workers;
using OfficeOpenXml;

namespace PrineRo.DB.Manager.Upgrader.MainDbUpgrader
{
    /// <summary>
    /// Registers the main database schema steps. Versions with no registered worker are absent from
    /// this list.
    /// </summary>
    public class MainDBUpgrader: BaseUpgrader<IMainDBContext>
    {
        public MainDBUpgrader() : base()
        {
            this.RegisterUpgraders<MainDBUpgraderWorkerV1>(new MainDBUpgraderWorkerV1());
            this.RegisterUpgraders<MainDBUpgraderWorkerV4>(new MainDBUpgraderWorkerV4());
            this.RegisterUpgraders<MainDBUpgraderWorkerV6>(new MainDBUpgraderWorkerV6());
            this.RegisterUpgraders<MainDBUpgraderWorkerV7>(new MainDBUpgraderWorkerV7());
            this.RegisterUpgraders<MainDBUpgraderWorkerV8>(new MainDBUpgraderWorkerV8());
            this.RegisterUpgraders<MainDBUpgraderWorkerV9>(new MainDBUpgraderWorkerV9());
            this.RegisterUpgraders<MainDBUpgraderWorkerV11>(new MainDBUpgraderWorkerV11());
            this.RegisterUpgraders<MainDBUpgraderWorkerV13>(new MainDBUpgraderWorkerV13());
            this.RegisterUpgraders<MainDBUpgraderWorkerV16>(new MainDBUpgraderWorkerV16());
            this.RegisterUpgraders<MainDBUpgraderWorkerV17>(new MainDBUpgraderWorkerV17());
            this.RegisterUpgraders<MainDBUpgraderWorkerV19>(new MainDBUpgraderWorkerV19());
        }

    }
}
