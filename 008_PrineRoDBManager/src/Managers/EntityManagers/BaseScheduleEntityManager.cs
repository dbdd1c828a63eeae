using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.Entities;
using PrineRo.Entities.Schedules;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
	/// <summary>
	/// Table names come from typeof(T).Name and column names from the property names below. T's
	/// table must therefore contain ScheduleId and AssetId columns for the shared queries to run.
	/// </summary>
	internal class BaseScheduleEntityManager<T> : BaseDBEntityManager<T>,
											IScheduleEntityManager<T> where T : BaseAsset, new()
	{
		protected static readonly string idPropertyName = nameof(BaseAsset.Id);
		protected static readonly string idScheduleAssetName = nameof(ScheduleTask.AssetId);
		protected static readonly string idScheduleName = nameof(ScheduleTask.ScheduleId);
		protected static readonly string idEnvironmentName = nameof(ScheduleEnvironment.HierarchyId);

		protected static readonly string scheduleHierarchyName = nameof(ScheduleHierarchy);
		protected static readonly string scheduleEnvironmentName = nameof(ScheduleEnvironment);

		public BaseScheduleEntityManager(IMainDBSession session) : base(session)
		{
		}

		public List<T> GetByScheduleId(Guid scheduleId)
		{
			return GetById(scheduleId, idScheduleName);
		}

		public List<T> GetByScheduleAssetId(Guid scheduleId)
		{
			return GetById(scheduleId, idScheduleAssetName);
		}

		/// <summary>
		/// A null limit returns every row for the schedule. No ORDER BY is applied, so which rows a
		/// limit keeps is not defined.
		/// </summary>
		public virtual List<T> GetLimited(Guid scheduleId, int? limit)
		{
			var query = $"SELECT * FROM {typeof(T).Name} WHERE {idScheduleName} = '{scheduleId}'";

			if(limit.HasValue)
				query = $@"{query} LIMIT {limit.Value}";

			var result = Session.Query.Get<T>(Session.Connection, query);

			return result?.ToList();
		}

		private List<T> GetById(Guid scheduleId, string propertyName)
		{
			var result = Session.Query.Get<T>(Session.Connection, $"SELECT * FROM {typeof(T).Name} WHERE {propertyName} = '{scheduleId}'");

			return result?.ToList();
		}

		public void DeleteByScheduleId(Guid scheduleId)
		{
			DeleteByPropertyName(scheduleId, idScheduleName);
		}

		public void DeleteByScheduleAssetId(Guid scheduleId)
		{
			DeleteByPropertyName(scheduleId, idScheduleAssetName);
		}

		/// <summary>
		/// Runs inside the session transaction, so the delete rolls back with the rest of the unit
		/// of work.
		/// </summary>
		private void DeleteByPropertyName( Guid id, String propertyName)
		{
			Session.Query.Execute(Session.Connection, $"DELETE FROM {typeof(T).Name} WHERE {propertyName} = '{id}'", null, Session.Transaction);
		}
		/// <summary>
		/// Matches schedules whose Id equals ScheduleEnvironment.ScheduleId, restricted to rows
		/// whose HierarchyId is the given environment. The result type is always ScheduleHierarchy,
		/// whatever T is.
		/// </summary>
		public List<ScheduleHierarchy> GetByEnvironmentId(Guid environmentId)
		{
			var result = Session.Query.Get<ScheduleHierarchy>(Session.Connection, $"SELECT sh.* FROM {scheduleHierarchyName} AS sh JOIN {scheduleEnvironmentName} AS se ON sh.{idPropertyName} = se.{idScheduleName} WHERE se.{idEnvironmentName} = '{environmentId}'");
			return result?.ToList();
		}
	}
}
