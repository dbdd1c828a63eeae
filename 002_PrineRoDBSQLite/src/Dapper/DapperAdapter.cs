using PrineRo.Base.DB;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Dapper;
using PrineRo.Entities.BusinessEntities;
using CommandType = PrineRo.Base.DB.CommandType;

namespace PrineRo.DB.SQLite.Dapper
{
	/// <summary>
	/// Runs the commands registered for each record type through Dapper; the command is looked up
	/// by the record type name.
	/// </summary>
	public class DapperAdapter : IQueryAdapter
	{
		public T GetFirstOrDefault<T>(IDbConnection connection, string script) where T : class, new()
		{
			return SqlMapper.QueryFirstOrDefault<T>(connection, script);
		}

		public T GetFirstOrDefault<T>(IDbConnection connection) where T : class, new()
		{
			Type entityType = typeof(T);
			string script = CommandRegistry.Instance.GetCommand(entityType.Name, CommandType.SingleOrDefault);
			return GetFirstOrDefault<T>(connection, script);
		}

		public IEnumerable<T> Get<T>(IDbConnection connection) where T : class, new()
		{
			Type entityType = typeof(T);
			string script = CommandRegistry.Instance.GetCommand(entityType.Name, CommandType.Select);
			return Get<T>(connection, script);
		}

		public IEnumerable<T> Get<T>(IDbConnection connection, Guid id) where T : class, new()
		{
			Type entityType = typeof(T);
			// The id is inlined as quoted text in place of @Id, so the stored form must match
			// Guid.ToString().
			string script = CommandRegistry.Instance.GetCommand(entityType.Name, CommandType.SingleOrDefault).Replace("@Id", $"'{id}'");
			return Get<T>(connection, script);
		}

		public IEnumerable<T> Get<T>(IDbConnection connection, List<Guid> ids) where T : class, new()
		{
			return Get<T, Guid>(connection, "Id", ids);
		}

		public IEnumerable<T> Get<T, TRange>(IDbConnection connection, string columnName, ICollection<TRange> range) where T : class, new()
		{
			// An empty or null range returns no rows without a query, since IN () would not be
			// valid SQL.
			if (range == null || !range.Any())
			{
				return Enumerable.Empty<T>();
			}
			Type entityType = typeof(T);
			// Values are quoted as text with single quotes doubled; for O'Neil this gives
			// 'O''Neil'.
			string rangeString = string.Join(", ", range.Select(value => "'" + value.ToString().Replace("'", "''") + "'"));
			// The column name is put in as given, with no quoting or escaping.
			string script = CommandRegistry.Instance.GetCommand(entityType.Name, CommandType.Range).Replace("@ColumnName", columnName).Replace("@Range", rangeString ?? "");
			return Get<T>(connection, script);
		}

		public IEnumerable<T> Get<T>(IDbConnection connection, string script) where T : class, new()
		{
			return SqlMapper.Query<T>(connection, script);
		}

		public IDbTransaction Insert<T>(IDbConnection connection, IDbTransaction transaction, T entity) where T : class, new()
		{
			Insert(connection, CommandRegistry.Instance, entity, transaction);
			return transaction;
		}

		public IDbTransaction InsertOrReplace<T>(IDbConnection connection, IDbTransaction transaction, T entity) where T : class, new()
		{
			InsertOrReplace(connection, CommandRegistry.Instance, entity, transaction);
			return transaction;
		}

		public IDbTransaction Insert<T>(IDbConnection connection, IDbTransaction transaction, List<T> entity) where T : class, new()
		{
			Insert(connection, CommandRegistry.Instance, entity, transaction);
			return transaction;
		}

		public void Insert<T>(IDbConnection connection, IDBCommandRegistry commandRegistry, T entity, IDbTransaction transaction = null, int? commandTimeout = null) where T : class, new()
		{
			if (entity != null)
			{
				Type entityType = typeof(T);
				string script = commandRegistry.GetCommand(entityType.Name, CommandType.Insert);
				Insert(connection, script, entity, commandTimeout, transaction);
			}
		}

		public void Insert<T>(IDbConnection connection, IDBCommandRegistry commandRegistry, List<T> entity, IDbTransaction transaction = null, int? commandTimeout = null) where T : class, new()
		{
			if (entity != null && entity.Any())
			{
				Type entityType = typeof(T);
				string script = commandRegistry.GetCommand(entityType.Name, CommandType.Insert);
				Insert(connection, script, entity, commandTimeout, transaction);
			}
		}

		public void Insert<T>(IDbConnection connection, IDbTransaction transaction, string command, int? commandTimeout, T entity) where T : class, new()
		{
			Insert(connection, command, entity, commandTimeout, transaction);
		}

		public void Insert<T>(IDbConnection connection, string command, List<T> entity, int? commandTimeout = null, IDbTransaction transaction = null) where T : class, new()
		{
			if(entity != null && entity.Any())
			{
				// Dapper runs the command once per item in the list.
				SqlMapper.Execute(connection, command, entity, transaction, commandTimeout);
			}
		}

		public void Insert<T>(IDbConnection connection, string command, T entity, int? commandTimeout = null, IDbTransaction transaction = null) where T : class, new()
		{
			if (entity != null)
			{
				// Runs the insert through QueryMultiple; nothing is read from the result.
				SqlMapper.QueryMultiple(connection, command, entity, transaction, commandTimeout).Dispose();
			}
		}

		public void InsertOrReplace<T>(IDbConnection connection, IDBCommandRegistry commandRegistry, T entity, IDbTransaction transaction = null, int? commandTimeout = null) where T : class, new()
		{
			if(entity != null)
			{
				Type entityType = typeof(T);
				string script = commandRegistry.GetCommand(entityType.Name, CommandType.InsertOrReplace);
				SqlMapper.Execute(connection, script, entity, transaction, commandTimeout);
			}
		}

		public IDbTransaction Update<T>(IDbConnection connection, IDbTransaction transaction, T entity) where T : class, new()
		{
			if(entity != null)
			{
				Update(connection, CommandRegistry.Instance, entity, transaction);
			}
			return transaction;
		}

		public IDbTransaction Delete<T>(IDbConnection connection, IDbTransaction transaction, T entity) where T : class, new()
		{
			if (entity != null)
			{
				Delete(connection, CommandRegistry.Instance, entity, transaction);
			}
			return transaction;
		}

		public IDbTransaction DeleteRange<T>(IDbConnection connection, IDbTransaction transaction, List<Guid> entities) where T : class, new()
		{
			if(entities != null && entities.Any())
			{
				DeleteRange<T>(connection, CommandRegistry.Instance, entities, transaction);
			}
			return transaction;
		}

		public IDbTransaction Update<T>(IDbConnection connection, IDBCommandRegistry commandRegistry, T entity, IDbTransaction transaction = null, int? commandTimeout = null) where T : class, new()
		{
			if(entity != null)
			{
				Type entityType = typeof(T);
				string script = commandRegistry.GetCommand(entityType.Name, CommandType.Update);
				Execute(connection, script, entity, commandTimeout, transaction);
			}

			return transaction;
		}

		public IDbTransaction Delete<T>(IDbConnection connection, IDBCommandRegistry commandRegistry, T entity, IDbTransaction transaction = null, int? commandTimeout = null) where T : class, new()
		{
			if(entity != null)
			{
				Type entityType = typeof(T);
				string script = commandRegistry.GetCommand(entityType.Name, CommandType.Delete);
				Execute(connection, script, entity, commandTimeout, transaction);
			}

			return transaction;
		}

		public IDbTransaction DeleteRange<T>(IDbConnection connection, IDBCommandRegistry commandRegistry, List<Guid> entities, IDbTransaction transaction = null, int? commandTimeout = null) where T : class, new()
		{
			if(entities != null && entities.Any())
			{
				Type entityType = typeof(T);
				// Guids contain no quotes, so they are inlined without escaping.
				string rangeString = string.Join(", ", entities.Select(id => $"'{id}'"));
				string script = commandRegistry.GetCommand(entityType.Name, CommandType.DeleteRange).Replace("@Range", rangeString ?? "");
				// The id list is passed as the parameter object as well, though the script carries
				// the ids inline.
				Execute<List<Guid>>(connection, script, entities, commandTimeout, transaction);
			}
			return transaction;
		}

		public void AppendColumnName(StringBuilder sb, string columnName)
		{
			// Double quotes let column names that clash with SQL keywords still be used.
			sb.AppendFormat("\"{0}\"", columnName);
		}

		public void AppendColumnNameEqualsValue(StringBuilder sb, string columnName)
		{
			sb.AppendFormat("\"{0}\" = @{1}", columnName, columnName);
		}

		private void Execute<T>(IDbConnection connection, string command, T entity, int? commandTimeout = null, IDbTransaction transaction = null) where T : class, new()
		{
			SqlMapper.Execute(connection, command, entity, transaction, commandTimeout);
		}

		public void Execute(IDbConnection connection, string command, int? commandTimeout = null, IDbTransaction transaction = null)
		{
			SqlMapper.Execute(connection, command, transaction: transaction, commandTimeout: commandTimeout);
		}

		public T ExecuteScalar<T>(IDbConnection connection, string command, int? commandTimeout = null, IDbTransaction transaction = null)
		{
			return SqlMapper.ExecuteScalar<T>(connection, command, transaction: transaction, commandTimeout: commandTimeout);
		}
	}
}
