using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.DB.Manager.Managers.EntityManagers;
using PrineRo.Entities.LValues;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
	/// <summary>
	/// The generic manager for value-link entities. T must derive from LInfoValueEntity and is
	/// mapped to a table named after the type.
	/// </summary>
	internal class LValueInfoEntityManager<T> : MainDBEntityManager<T>,
												ILValueInfoEntityManager<T> where T : PrineRo.Entities.LValues.LInfoValueEntity, new() 
	{
		public LValueInfoEntityManager(IMainDBSession session) : base(session)
		{
		}

		public List<T> GetByValueInfoIds(List<Guid> ids)
		{
			var result = Session.Query.Get<T>(Session.Connection, GetSelectByInfoIdsQuery(ids));
			return result?.ToList();
		}

		/// <summary>
		/// The column filtered is Value, not Id. An empty id list produces "in ()", which matches
		/// no rows in SQLite.
		/// </summary>
		private string GetSelectByInfoIdsQuery(List<Guid> id)
		{
			return $"{DB.SQLite.CommandRegistry.Instance.GetCommand(typeof(T).Name, CommandType.Select)} WHERE Value in ({string.Join(",", id.Select(e => $"'{e}'"))})";
		}
	}
}
