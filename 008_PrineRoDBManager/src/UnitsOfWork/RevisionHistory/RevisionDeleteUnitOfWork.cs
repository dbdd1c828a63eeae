using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.Entities;
using PrineRo.Entities.RevisionHistory;
using System;

namespace PrineRo.DB.Manager.UnitsOfWork.RevisionHistory
{
	public static class RevisionDeleteUnitOfWork
	{
		/// <summary>
		/// Sets the deleted flag on the loaded revision before handing it to the manager, and
		/// returns that same flagged instance to the caller.
		/// </summary>
		public static T Delete<T>(IDBSession session, Guid assetId) where T : RevisionHistoryEntity, new()
		{
			// Arrange
			var manager = DBContainer.GetManager<IRevisionHistoryDBEntityManager<T>>(session);
			// Act
			var entity = manager.Get(assetId);
			entity.IsDeleted = true;
			manager.Delete(entity);
			// Return
			return entity;
		}
	}
}
