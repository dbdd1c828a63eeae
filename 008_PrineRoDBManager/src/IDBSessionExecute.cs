using System;
using PrineRo.Base.DB;

namespace PrineRo.DB.Manager
{
    /// <summary>
    /// Runs work inside a session of type TSession.
    /// </summary>
    public interface IDBSessionExecute<TSession> where TSession : IDBSession
    {
        TResult Execute<TResult>(Func<TSession, TResult> function);
        void Execute(Action<TSession> function);
        /// <summary>
        /// Failures are passed to the exception callback rather than thrown.
        /// </summary>
        void ExecuteSafe(Action<TSession> action, Action<Exception> exception);
    }
}
