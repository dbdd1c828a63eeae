using System;
using System.Collections.Generic;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.Entities;

namespace PrineRo.DB.Manager.UnitsOfWork
{
	/// <summary>
	/// Generic read, write and delete helpers for any asset type, run inside a caller's session or,
	/// when none is given, in a transaction of their own.
	/// </summary>
	public static class CommonUnitOfWork
	{
		public static IEnumerable<T> Get<T>() where T : IBaseAsset, new()
		{
			return Get((IBaseEntityManager<T> manager) => manager.Get());
		}

		public static T Get<T>(Guid id, IDBSession session = null) where T : IBaseAsset, new()
		{
			return Get((IBaseEntityManager<T> manager) => manager.Get(id), session);
		}

		public static IEnumerable<T> Get<T>(List<Guid> ids, IDBSession session = null) where T : IBaseAsset, new()
		{
			return Get((IBaseEntityManager<T> manager) => manager.Get(ids), session);
		}

		/// <summary>
		/// Returns the same entity instance wrapped in a list.
		/// </summary>
		public static List<object> Insert<T>(T entity, IDBSession session) where T : IBaseAsset, new()
		{
			Set(entity, (IBaseEntityManager<T> manager, T e) => manager.Insert(e), session);
			return new List<object> { entity };
		}

		public static List<object> Update<T>(T entity, IDBSession session) where T : IBaseAsset, new()
		{
			Set(entity, (IBaseEntityManager<T> manager, T e) => manager.Update(e), session);
			return new List<object> { entity };
		}

		public static void Delete<T>(T entity, IDBSession session) where T : IBaseAsset, new()
		{
			Set(entity, (IBaseEntityManager<T> manager, T e) => manager.Delete(e), session);
		}

		public static void VacuumDB(IDBSession session)
		{
			DBContainer.GetManager<IVacuumManager>(session).Vacuum();
		}

		#region helpers

		static T Get<T>(Func<IBaseEntityManager<T>, T> function, IDBSession session = null) where T : IBaseAsset, new()
		{
			return GetFromResult(function, session);
		}

		static IEnumerable<T> Get<T>(Func<IBaseEntityManager<T>, IEnumerable<T>> function, IDBSession session = null) where T : IBaseAsset, new()
		{
			return GetFromResult(function, session);
		}

		/// <summary>
		/// A null session means the work runs as its own transaction on the manager's session; a
		/// supplied session is used as is, so the caller owns commit and rollback.
		/// </summary>
		static TResult GetFromResult<T, TResult>(Func<IBaseEntityManager<T>, TResult> function, IDBSession session = null) where T : IBaseAsset, new()
		{
			var isTransaction = session == null;
			var manager = CreateManager<T>(session);

			var result = DBSessionHelper.SessionExecute(manager.Session, () => function(manager), isTransaction);

			return result;
		}

		static void Set<T>(T entity, Action<IBaseEntityManager<T>, T> action, IDBSession session = null) where T : IBaseAsset, new()
		{
			var isTransaction = session == null;
			var manager = CreateManager<T>(session);

			DBSessionHelper.SessionExecute(manager.Session, () => action(manager, entity), isTransaction);
		}

		/// <summary>
		/// Without a session the manager comes from the container unbound; with one it is bound to
		/// that session so all work shares it.
		/// </summary>
		static IBaseEntityManager<T> CreateManager<T>(IDBSession defaultSession) where T : IBaseAsset, new()
		{
			return defaultSession == null
				? DBContainer.Get<IBaseEntityManager<T>>()
				: DBContainer.GetManager<IBaseEntityManager<T>>(defaultSession);
		}

		#endregion
	}
}
