using System.IO;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.UnitsOfWork;
using PrineRo.DB.Manager.Upgrader.Abstractions;
using PrineRo.DB.Manager.Upgrader.RevisionHistoryDBUpgrader.Workers;
using Calvanix.Models.Abstractions.Preferences;

namespace PrineRo.DB.Manager.Upgrader.RevisionHistoryDBUpgrader
{
    public class RevisionHistoryDBUpgrader : BaseUpgrader<IRevisionHistoryDBContext>
    {
        public RevisionHistoryDBUpgrader()
        {
            RegisterUpgraders<RevisionHistoryDBUpgraderWorkerV1>(new RevisionHistoryDBUpgraderWorkerV1());

            // The V4 worker needs the main database path and the first upgrade timestamp, so both
            // are read when this upgrader is built.
            string assetsFolder = DBContainer.Get<IControllerPreferencesData>().AssetsFolder;
            IMainDBContext mainDbContext = DBContainer.Get<IMainDBContext>();
            // Read once at construction; the value is fixed even if audit data changes before the
            // upgrade runs.
            long firstUpgradeCompleteTimeStamp = AuditLogItemsUnitOfWork.GetFirstUpgradeCompleteTimeStamp();
            RegisterUpgraders<RevisionHistoryDBUpgraderWorkerV4>(new RevisionHistoryDBUpgraderWorkerV4(
                new RevisionHistoryDBUpgraderWorkerV4.RevisionUpgraderV4Variables(
                    Path.Combine(assetsFolder, mainDbContext.DBName), firstUpgradeCompleteTimeStamp)));

            RegisterUpgraders<RevisionHistoryDBUpgraderWorkerV5>(new RevisionHistoryDBUpgraderWorkerV5());
            RegisterUpgraders<RevisionHistoryDBUpgraderWorkerV9>(new RevisionHistoryDBUpgraderWorkerV9());
            RegisterUpgraders<RevisionHistoryDBUpgraderWorkerV13>(new RevisionHistoryDBUpgraderWorkerV13());
            RegisterUpgraders<RevisionHistoryDBUpgraderWorkerV14>(new RevisionHistoryDBUpgraderWorkerV14());
            RegisterUpgraders<RevisionHistoryDBUpgraderWorkerV17>(new RevisionHistoryDBUpgraderWorkerV17());
            RegisterUpgraders<RevisionHistoryDBUpgraderWorkerV18>(new RevisionHistoryDBUpgraderWorkerV18());
        }
    }
}
