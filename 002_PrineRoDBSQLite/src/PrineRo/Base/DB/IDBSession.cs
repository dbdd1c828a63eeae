using System;
using System.Data;

namespace PrineRo.Base.DB
{
    /// <summary>
    /// The interfaces below add no members and differ only by type, one per database, matching the
    /// IDBContext ones.
    /// </summary>
    public interface IDBSession : IDisposable
    {
        IQueryAdapter Query { get; }

        IDbConnection Connection { get; }

        IDbTransaction Transaction { get; }

        void Commit();

        void Rollback();
    }

    public interface IMainDBSession : IDBSession
    {
    }

    public interface IMediaDBSession : IDBSession
    {
    }

    public interface ISettingsDBSession : IDBSession
    {
    }

    public interface IAutomationRunDBSession : IDBSession
    {
    }

    public interface IKeyframeDBSession : IDBSession
    {
    }

    public interface IUsersDBSession : IDBSession
    {
    }

    public interface IRevisionHistoryDBSession : IDBSession
    {
    }

    public interface IAuditDBSession : IDBSession
    {
    }
}
