using System;
using PrineRo.Base.DB;

namespace PrineRo.DB.Manager
{
    /// <summary>
    /// Thin adapter that forwards each call to DBSessionHelper, so every operation gets a fresh
    /// session resolved from DBContainer.
    /// </summary>
    class BaseDBSessionExecute<TSession>: IDBSessionExecute<TSession> where TSession : IDBSession
    {
        public TResult Execute<TResult>(Func<TSession, TResult> function)
        {
            return DBSessionHelper.DBExecute<TSession, TResult>(function);
        }

        public void Execute(Action<TSession> function)
        {
            DBSessionHelper.DBExecute<TSession>(function);
        }

        /// <summary>
        /// Failures go to the exception callback instead of propagating.
        /// </summary>
        public void ExecuteSafe(Action<TSession> action, Action<Exception> exception)
        {
            DBSessionHelper.DBExecuteSafe<TSession>(action, exception);
        }
    }
}
