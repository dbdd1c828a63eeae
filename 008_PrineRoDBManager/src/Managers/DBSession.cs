using System;
using System.Data;
using PrineRo.Base.DB;

namespace PrineRo.DB.Manager.Managers
{
    /// <summary>
    /// Lazily opens one connection and at most one transaction per session; both are reused until
    /// Commit, Rollback or Dispose.
    /// </summary>
    internal class DBSession : IDBSession
    {
        private IDbConnection connection;

        private IDbTransaction transaction;

        public IDBContext Context { get; }

        public Guid Id { get; }

        public IQueryAdapter Query => Context?.Query;

        public IDbConnection Connection
        {
            get
            {
                try
                {
                    // Write lock on the context so two threads asking at once cannot each create
                    // and open a connection.
                    Context.ConnectionLockSlim.EnterWriteLock();

                    if (connection != null)
                    {
                        return connection;
                    }

                    // Opened here so every caller gets a ready connection; the session owns it and
                    // disposes it in Dispose.
                    connection = Context.CreateConnection();
                    connection.Open();
                    return connection;
                }
                finally
                {
                    Context.ConnectionLockSlim.ExitWriteLock();
                }
            }
        }

        public IDbTransaction Transaction => GetTransaction();

        private IDbTransaction GetTransaction()
        {
            try
            {
                // Guards creation so concurrent writers share one transaction instead of starting
                // nested ones.
                Context.TransactionLockSlim.EnterWriteLock();

                if (transaction != null)
                {
                    return transaction;
                }

                // Goes through the Connection property so the connection is opened first if
                // needed.
                transaction = Connection.BeginTransaction(IsolationLevel.ReadCommitted);
                return transaction;
            }
            finally
            {
                Context.TransactionLockSlim.ExitWriteLock();
            }
        }

        internal DBSession(IDBContext context)
        {
            Id = Guid.NewGuid();
            Context = context;
        }

        public void Dispose()
        {
            // Transaction is disposed before the connection because it belongs to that connection.
            ClearTransaction();
            connection?.Dispose();
        }

        public void Commit()
        {
            // With no pending transaction this only clears state, so calling Commit twice does
            // nothing.
            transaction?.Commit();
            ClearTransaction();
        }

        public void Rollback()
        {
            transaction?.Rollback();
            ClearTransaction();
        }

        private void ClearTransaction()
        {
            // Nulling lets the next Transaction access begin a fresh transaction on the same
            // connection.
            transaction?.Dispose();
            transaction = null;
        }
    }
}
