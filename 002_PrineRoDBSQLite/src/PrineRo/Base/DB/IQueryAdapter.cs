using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace PrineRo.Base.DB
{
    public interface IQueryAdapter
    {
        /// <summary>
        /// The new() constraint means every T must be a class with a public parameterless
        /// constructor.
        /// </summary>
        T GetFirstOrDefault<T>(IDbConnection connection, string script) where T : class, new();

        IEnumerable<T> Get<T>(IDbConnection connection) where T : class, new();

        IEnumerable<T> Get<T>(IDbConnection connection, Guid id) where T : class, new();

        IEnumerable<T> Get<T>(IDbConnection connection, List<Guid> ids) where T : class, new();

        /// <summary>
        /// This selects the rows whose columnName value is in range.
        /// </summary>
        IEnumerable<T> Get<T, TRange>(IDbConnection connection, string columnName, ICollection<TRange> range) where T : class, new();

        IEnumerable<T> Get<T>(IDbConnection connection, string script) where T : class, new();

        /// <summary>
        /// Writes take the transaction to run in and return an IDbTransaction. Reads take only a
        /// connection.
        /// </summary>
        IDbTransaction Insert<T>(IDbConnection connection, IDbTransaction transaction, T entity) where T : class, new();

        IDbTransaction InsertOrReplace<T>(IDbConnection connection, IDbTransaction transaction, T entity) where T : class, new();

        /// <summary>
        /// This overload inserts a whole list in the given transaction.
        /// </summary>
        IDbTransaction Insert<T>(IDbConnection connection, IDbTransaction transaction, List<T> entity) where T : class, new();

        IDbTransaction Update<T>(IDbConnection connection, IDbTransaction transaction, T entity) where T : class, new();

        IDbTransaction Delete<T>(IDbConnection connection, IDbTransaction transaction, T entity) where T : class, new();

        void AppendColumnName(StringBuilder sb, string columnName);

        void AppendColumnNameEqualsValue(StringBuilder sb, string columnName);

        void Execute(IDbConnection connection, string command, int? commandTimeout = null, IDbTransaction transaction = null);

        T ExecuteScalar<T>(IDbConnection connection, string command, int? commandTimeout = null, IDbTransaction transaction = null);
    }
}
