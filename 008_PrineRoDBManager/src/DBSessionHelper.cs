using System;
using PrineRo.Base.DB;
using PrineRo.DB.Manager;
using PrineRo.Entities.Settings;
using PrineRo.Entities.Users;
using PrineRo.DB.Manager.Exceptions;

namespace PrineRo.DB.Manager
{
    /// <summary>
    /// Each property returns a new executor per access; no session is held between operations.
    /// </summary>
    public static class DBSessionHelper
    {
        public static IDBSessionExecute<IAutomationRunDBSession> AutomationRun
        {
            get 
            {
                return new BaseDBSessionExecute<IAutomationRunDBSession>();
            }
        }

        public static IDBSessionExecute<IKeyframeDBSession> Keyframes
        {
            get
            {
                return new BaseDBSessionExecute<IKeyframeDBSession>();
            }
        }

        public static IDBSessionExecute<IMainDBSession> Main
        {
            get
            {
                return new BaseDBSessionExecute<IMainDBSession>();
            }
        }

        public static IDBSessionExecute<IMediaDBSession> Media
        {
            get
            {
                return new BaseDBSessionExecute<IMediaDBSession>();
            }
        }

        public static IDBSessionExecute<IRevisionHistoryDBSession> Revision
        {
            get
            {
                return new BaseDBSessionExecute<IRevisionHistoryDBSession>();
            }
        }

        public static IDBSessionExecute<IAuditDBSession> Audit
        {
            get
            {
                return new BaseDBSessionExecute<IAuditDBSession>();
            }
        }

        public static IDBSessionExecute<ISettingsDBSession> Settings
        {
            get
            {
                return new BaseDBSessionExecute<ISettingsDBSession>();
            }
        }

        public static IDBSessionExecute<IUsersDBSession> Users
        {
            get
            {
                return new BaseDBSessionExecute<IUsersDBSession>();
            }
        }

        public static IDBSessionExecute<T> CreateSession<T>()
            where T : IDBSession
        {
            return new BaseDBSessionExecute<T>();
        }


        /// <summary>
        /// The session is managed here: committed on success, rolled back on failure, disposed in
        /// every case.
        /// </summary>
        public static void DBExecuteSafe<TSession>(Action<TSession> action, Action<Exception> exception)
            where TSession : IDBSession
        {
            var session = DBContainer.Get<TSession>();
            SessionExecuteSafe(session, () => { action(session); }, exception);
        }

        public static T DBExecute<TSession, T>(Func<TSession, T> function)
            where TSession : IDBSession
        {
            var session = DBContainer.Get<TSession>();
            return SessionExecute(session, () => function(session));
        }
        public static void DBExecute<TSession>(Action<TSession> action)
            where TSession : IDBSession
        {
            var session = DBContainer.Get<TSession>();
            // The action is wrapped in a function so one code path serves both; the false result
            // is ignored.
            SessionExecute(session, () =>
                                        {
                                            action(session);
                                            return false;
                                        });
        }

        public static void SessionExecuteSafe(IDBSession session, Action action, Action<Exception> exception, bool isManageSession = true)
        {
            SessionExecuteSafe(session, () =>
                                            {
                                                action();
                                                return false;
                                            }, exception, isManageSession);
        }

        /// <summary>
        /// When isManageSession is false the caller owns the session, and it is never committed,
        /// rolled back or disposed here.
        /// </summary>
        public static TResult SessionExecuteSafe<TResult>(IDBSession session, Func<TResult> function, Action<Exception> exception, bool isManageSession = true)
        {
            try
            {
                TResult result = function();

                if (isManageSession)
                    session.Commit();
                return result;
            }
            catch (Exception ex)
            {
                // Rollback runs before the callback, so a callback that throws still leaves the
                // transaction undone.
                if (isManageSession)
                    session.Rollback();
                exception(ex);

                // Reached only when the callback returns normally; callers then get null or zero
                // rather than a result.
                return default(TResult);
            }
            finally
            {
                // Runs after a rethrow from the callback too, so the session is closed even when
                // the error propagates.
                if (isManageSession)
                    session.Dispose();
            }
        }

        /// <summary>
        /// The callback rethrows as DbException, turning the safe variant into a throwing one with
        /// the original error as inner exception.
        /// </summary>
        public static void SessionExecute(IDBSession session, Action action, bool isManageSession = true)
        {
            SessionExecuteSafe(session, action,
                               e =>
                               {
                                   throw new DbException("Error occurred during DB operation", e);
                               }, isManageSession);
        }

        public static TResult SessionExecute<TResult>(IDBSession session, Func<TResult> action, bool isManageSession = true)
        {
            return SessionExecuteSafe(session, action,
                               e =>
                               {
                                   throw new DbException("Error occurred during DB operation", e);
                               }, isManageSession);
        }
    }
}
