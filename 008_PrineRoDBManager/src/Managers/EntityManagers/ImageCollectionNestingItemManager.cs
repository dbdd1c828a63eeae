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
	internal class ImageCollectionNestingItemManager : BaseDBSoftDeletableEntityManager<ImageCollectionNestingItem>, ICollectionNestingItemManager<ImageCollectionNestingItem>
	{
		public ImageCollectionNestingItemManager(IMainDBSession session) : base(session)
		{
		}


		/// <summary>
		/// Soft-deleted rows are left out by filtering on the IsDeleted flag being 0.
		/// </summary>
		public List<ImageCollectionNestingItem> GetByCollectionId(Guid collectionId)
		{
			// collectionNestingItem and imageCollectionNestingItem both resolve to the type name,
			// so the table.* prefix names the same table as the FROM clause.
			string query = $"SELECT {collectionNestingItem}.* FROM  {imageCollectionNestingItem} " + $" WHERE {idCollectionName} = '{collectionId}' AND {IsDeletedPropertyName} = 0";


			var result = Session.Query.Get<ImageCollectionNestingItem>(Session.Connection, query);

			return result?.ToList();
		}
		public List<ImageCollectionNestingItem> GetByCollectionIds(List<Guid> collectionIds)
		{
			string query = "SELECT * FROM  " + imageCollectionNestingItem + "  WHERE " + idCollectionName + " in (" + String.Join(",", collectionIds.Select(e => $"'{e}'")) + $") AND {IsDeletedPropertyName} = 0";
			var result = Session.Query.Get<ImageCollectionNestingItem>(Session.Connection, query);
			return result?.ToList();	

		}


		/// <summary>
		/// These column and table names come from nameof and typeof, so renaming the entity changes
		/// the SQL with it.
		/// </summary>
		private static readonly string idCollectionName= nameof(ImageCollectionNestingItem.CollectionId);
		
		private string collectionNestingItem = nameof(ImageCollectionNestingItem);
		private static readonly string imageCollectionNestingItem= typeof(ImageCollectionNestingItem).Name;
		private static readonly string IsDeletedPropertyName = nameof(ImageCollectionNestingItem.IsDeleted);
	}
}
