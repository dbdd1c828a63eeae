using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.DB.SQLite;
using PrineRo.Entities;
using PrineRo.Base.DB;
using PrineRo.Entities.AutomationRuns;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
	/// <summary>
	/// Keyframe metadata of type T lives in a table named after T, with one row per asset linked by
	/// AutomationRunItemKeyframeId.
	/// </summary>
	internal class KeyFrameMetadataEntityManager<T> : KeyframeDBEntityManager<T>, IKeyFrameMetadataEntityManager<T> where T: BaseAsset, new()
	{
		public KeyFrameMetadataEntityManager(IKeyframeDBSession session) : base(session)
		{
		}


		public List<T> GetByAutomationRunKeyframeId(Guid automationRunKeyframeId)
		{
			var result = Session.Query.Get<T>(Session.Connection,
				$"SELECT * FROM {typeof(T).Name} WHERE {idPropertyName} = '{automationRunKeyframeId}'");

			return result?.ToList();
		}

		public List<T> GetByAutomationRunKeyframeIds(ICollection<Guid> automationRunKeyframeIds)
		{
			// The query layer's id-list overload is used here, unlike the hand-built IN list in
			// the single-id method.
			var result = this.Session.Query.Get<T, Guid>(this.Session.Connection, idPropertyName,
				automationRunKeyframeIds);

			return result?.ToList();
		}

		/// <summary>
		/// Deletes the metadata of every keyframe belonging to the given run item. The subquery
		/// maps the run item id to its keyframe ids. It runs in the session's current transaction,
		/// so it commits or rolls back with it.
		/// </summary>
		public void DeleteByRunItemKeyframeId(Guid runItemId)
		{
			string query = @"DELETE FROM " + typeof(T).Name + @"
                            WHERE " + idPropertyName + @" IN 
                                (SELECT Id FROM " + keyframeTableName + @"
                                 WHERE " + runItemIdPropertyName + " = " + runItemId.ToRowValue() + ")";
			this.Session.Query.Execute(this.Session.Connection, query, transaction: this.Session.Transaction);
		}

		/// <summary>
		/// Table and column names are taken with nameof, so they must match the entity names used
		/// as SQLite identifiers.
		/// </summary>
		private static readonly string idPropertyName = nameof(BaseAssetWithKeyframeId.AutomationRunItemKeyframeId);
		private static readonly string keyframeTableName = nameof(AutomationRunItemKeyframe);
		private static readonly string runItemIdPropertyName = nameof(AutomationRunItemKeyframe.AutomationRunItemId);
	}
}
