using PrineRo.Base.DB;
using PrineRo.DB.Manager.Upgrader.Abstractions;
using PrineRo.DB.Manager.Upgrader.UsersDBUpgrader.Workers;

namespace PrineRo.DB.Manager.Upgrader.UsersDBUpgrader
{
    public class UsersDBUpgrader : BaseUpgrader<IUsersDBContext>
    {
        /// <summary>
        /// Each worker carries its own Version; registration order here matches ascending versions.
        /// </summary>
        public UsersDBUpgrader()
        {
            RegisterUpgraders<UsersDBUpgraderWorkerV10>(new UsersDBUpgraderWorkerV10());
            RegisterUpgraders<UsersDBUpgraderWorkerV13>(new UsersDBUpgraderWorkerV13());
            RegisterUpgraders<UsersDBUpgraderWorkerV17>(new UsersDBUpgraderWorkerV17());
        }
    }
}
