using System.Data;
using System.Threading;

namespace PrineRo.Base.DB
{
    public interface IDBContext : IBaseDBContext
    {
        IQueryAdapter Query { get; }

        /// <summary>
        /// Connections and transactions are guarded by separate locks.
        /// </summary>
        ReaderWriterLockSlim ConnectionLockSlim { get; }

        ReaderWriterLockSlim TransactionLockSlim { get; }

        IDbConnection CreateConnection();
    }

    /// <summary>
    /// The interfaces below add no members. Each differs only by its type, one per database.
    /// </summary>
    public interface ISQLiteDBContext : IDBContext
    {
    }

    public interface IMainDBContext : IDBContext
    {
    }

    public interface IMediaDBContext : IDBContext
    {
    }

    public interface ISettingsDBContext : IDBContext
    {
    }

    public interface IAutomationRunDBContext : IDBContext
    {
    }

    public interface IKeyframeDBContext : IDBContext
    {
    }

    public interface IUsersDBContext : IDBContext
    {
    }

    public interface IRevisionHistoryDBContext : IDBContext
    {
    }

    public interface IAuditDBContext : IDBContext
    {
    }
}
