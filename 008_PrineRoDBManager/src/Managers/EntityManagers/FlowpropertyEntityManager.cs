using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.DB.SQLite;
using PrineRo.Entities;
using PrineRo.Entities.LValues;
using PrineRo.Base.DB;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
	/// <summary>
	/// Finds flow properties by one of their id columns, or through a linked value table whose
	/// Value holds the searched id.
	/// </summary>
	internal class FlowpropertyEntityManager : MainDBEntityManager<FlowPropertyInfo>, IFlowpropertyEntityManager
	{
		public FlowpropertyEntityManager(IMainDBSession session) : base(session)
		{
		}


		public List<FlowPropertyInfo> GetByBlockIds(List<Guid> blockIds)
		{
			// Returns null when the query layer returns null; callers must handle both null and an
			// empty list.
			var result = Session.Query.Get<FlowPropertyInfo>(Session.Connection,
				GetSelectByIdColumnQuery(blockIds, "ParentBuildingBlockId"));

			return result?.ToList();
		}

		public List<FlowPropertyInfo> GetByTemplateIds(List<Guid> templateIds)
		{
			var result = Session.Query.Get<FlowPropertyInfo>(Session.Connection,
				GetSelectByIdColumnQuery(templateIds, "TemplateId"));

			return result?.ToList();
		}

		public List<FlowPropertyInfo> GetByParentFlowPropertyIds(List<Guid> parentFlowptopertyIds)
		{
			var result = Session.Query.Get<FlowPropertyInfo>(Session.Connection,
				GetSelectByIdColumnQuery(parentFlowptopertyIds, "ParentFlowPropertyId"));

			return result?.ToList();
		}

		/// <summary>
		/// Builds the registered Get command for FlowPropertyInfo plus an IN filter. For example,
		/// two ids give WHERE TemplateId in ('id1','id2'). An empty list gives in (), which SQLite
		/// accepts and which matches no rows.
		/// </summary>
		private string GetSelectByIdColumnQuery(List<Guid> ids, string idColumnName)
		{
			var value = CommandRegistry.Instance.GetCommand(typeof(FlowPropertyInfo).Name, CommandType.Get);
			return value + " WHERE " + idColumnName + " in (" + String.Join(",", ids.Select(e => $"'{e}'")) + ")";
		}


		public List<FlowPropertyInfo> GetBlockPropertyByLValueInfo<T>(Guid valueId) where T: LInfoValueEntity
		{
			var query = GetSelectBlockQueryByElemetId<T>(valueId);
			var result = Session.Query.Get<FlowPropertyInfo>(Session.Connection, query);
			return result?.ToList();
		}

		public List<FlowPropertyInfo> GetBlockPropertyByLValueInfos<T>(List<Guid> valueIds) where T : LInfoValueEntity
		{
			var query = GetSelectBlockQueryByElemetIds<T>(valueIds);
			var result = Session.Query.Get<FlowPropertyInfo>(Session.Connection, query);
			return result?.ToList();
		}


		public List<FlowPropertyInfo> GetPropertyByLValueInfo<T>(Guid valueId) where T : LInfoValueEntity
		{
			var query = GetSelectQueryByElemetId<T>(valueId);
			var result = Session.Query.Get<FlowPropertyInfo>(Session.Connection, query);
			return result?.ToList();
		}

		public List<FlowPropertyInfo> GetPropertyByLValueInfos<T>(List<Guid> valueIds) where T : LInfoValueEntity
		{
			var query = GetSelectQueryByElemetIds<T>(valueIds);
			var result = Session.Query.Get<FlowPropertyInfo>(Session.Connection, query);
			return result?.ToList();
		}


		/// <summary>
		/// Goes up one level. lv is the value row, fpi1 is the property holding that value, and
		/// fpi2 is fpi1's parent property, the one returned. Properties whose ParentFlowPropertyId
		/// matches no Id are dropped by the inner join.
		/// </summary>
		private string GetSelectBlockQueryByElemetId<T>(Guid id) where T : LInfoValueEntity
		{
			// The ON clause is written after the second join, so it holds both join conditions.
			return $"Select fpi2.* From {typeof(T).Name} as lv join {typeof(FlowPropertyInfo).Name} as fpi1 join {typeof(FlowPropertyInfo).Name} as fpi2 on lv.{nameof(LInfoValueEntity.Id)} = fpi1.{nameof(FlowPropertyInfo.ValueId)} and fpi1.{nameof(FlowPropertyInfo.ParentFlowPropertyId)} = fpi2.{nameof(FlowPropertyInfo.Id)} where lv.Value = '{id}'";
		}

		private string GetSelectBlockQueryByElemetIds<T>(List<Guid> ids) where T : LInfoValueEntity
		{
			return "Select fpi2.* From " + typeof(T).Name + " as lv join " + typeof(FlowPropertyInfo).Name + " as fpi1 join " + typeof(FlowPropertyInfo).Name + " as fpi2 on lv.Id = fpi1.ValueId and fpi1.ParentFlowPropertyId = fpi2.Id where lv.Value in (" + String.Join(",", ids.Select(e => $"'{e}'")) + ")";
		}

		/// <summary>
		/// Returns the property that holds the value itself, not its parent. T's type name is used
		/// as the table name, so it must match the table of that value type.
		/// </summary>
		private string GetSelectQueryByElemetId<T>(Guid id) where T : LInfoValueEntity
		{
			return $"Select fpi.* From {typeof(T).Name} as lv join {typeof(FlowPropertyInfo).Name} as fpi on lv.{nameof(LInfoValueEntity.Id)} = fpi.{nameof(FlowPropertyInfo.ValueId)} {$" where lv.Value = '{id}'"}";
		}

		private string GetSelectQueryByElemetIds<T>(List<Guid> ids) where T : LInfoValueEntity
		{
			return "Select fpi.* From " + typeof(T).Name + " as lv join " + typeof(FlowPropertyInfo).Name + " as fpi on lv.Id = fpi.ValueId " + " where lv.Value in (" + String.Join(",", ids.Select(e => $"'{e}'")) + ")";
		}
	}
}
