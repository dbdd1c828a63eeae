using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Base.DB;
using Calvanix.Common.Constants;
using PrineRo.Common.Extensions;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.Entities;
using PrineRo.Entities.LValues;
using PrineRo.Entities.Variables;
namespace PrineRo.DB.Manager.UnitsOfWork
{
    /// <summary>
    /// Routes value lists to the database manager for each concrete value kind; every operation
    /// runs against the session the caller passes in, except the session-less Get overload.
    /// </summary>
    public static class LValueUnitOfWork
	{
		private static Dictionary<Type, Action<IDBSession, List<LValueEntity>>> insertActions;
		private static Dictionary<Type, Action<IDBSession, List<LValueEntity>>> deleteActions;
		
		/// <summary>
		/// Each kind registered here takes part in every bulk Insert and Delete; a kind left out is
		/// silently skipped by both.
		/// </summary>
		static LValueUnitOfWork()
		{
            insertActions = new Dictionary<Type, Action<IDBSession, List<LValueEntity>>>();
            deleteActions = new Dictionary<Type, Action<IDBSession, List<LValueEntity>>>();
            AddFactory<LBooleanEntity>();
            AddFactory<LNumberEntity>();
            AddFactory<LDateEntity>();
            AddFactory<LDateTimeEntity>();
            AddFactory<LTimeEntity>();
            AddFactory<LTextEntity>();
            AddFactory<LPositionEntity>();
            AddFactory<LAreaEntity>();
            AddFactory<LFileEntity>();
            AddFactory<LImageCollectionEntity>();
            AddFactory<LImageEntity>();
            AddFactory<LDesktopElementEntity>();
            AddFactory<LWebElementEntity>();
            AddFactory<LCodeCSharpEntity>();
        }

		private static void AddFactory<T>() where T : LValueEntity, new()
		{
			Type type = typeof(T);
			// Dictionary.Add throws on a duplicate key, so registering the same kind twice fails
			// the static constructor and makes the whole class unusable.
			insertActions.Add(type, InsertLValues<T>);
			deleteActions.Add(type, DeleteLValues<T>);
		}

		/// <summary>
		/// A mixed list is filtered by kind, so calling this for one kind with values of other
		/// kinds does nothing to those others. An empty or null list returns without touching the
		/// session.
		/// </summary>
		public static void DeleteLValues<T>(IDBSession session, List<LValueEntity> lValues) where T : LValueEntity, new()
		{
			if (lValues == null || lValues.Count == 0)
			{
				return;
			}
            // Image sets and code snippets carry child rows (items, assembly references) that the
            // plain path would leave behind, so they take their own path.
            if (typeof(T) == typeof(LImageCollectionEntity))
            {
                DeleteLCollection(session, lValues);
                return;
            }
            if (typeof(T) == typeof(LCodeCSharpEntity))
            {
                DeleteLCodeCSharpEntity(session, lValues);
                return;
            }
            var enumerable = lValues.OfType<T>().ToList();
            // Skips the manager call when the list holds no value of this kind, which is the usual
            // case because Delete runs every registered kind over the same list.
            if (enumerable.Count > 0)
			{
				DeleteCommon(session, enumerable);
			}
		}

        private static void InsertLValues<T>(IDBSession session, List<LValueEntity> lValues) where T : LValueEntity, new()
		{
            if (lValues == null || lValues.Count == 0)
			{
				return;
			}
            if (typeof(T) == typeof(LImageCollectionEntity))
            {
                InsertLCollection(session, lValues);
                return;
            }
            if (typeof(T) == typeof(LCodeCSharpEntity))
            {
                InsertLCodeCSharpEntity(session, lValues);
                return;
            }
            var list = lValues.OfType<T>().ToList();
			if (list.Count > 0)
			{
				InsertCommon(session, list);
			}
		}

        public static List<T> Get<T>(IDBSession session, List<Guid> lValueIds) where T : LValueEntity, new()
		{
            if (typeof(T) == typeof(LImageCollectionEntity))
            {
                return GetLImageCollectionValues(session, lValueIds).OfType<T>().ToList();
            }
            if (typeof(T) == typeof(LCodeCSharpEntity))
            {
                return GetLCodeCSharpEntityValues(session, lValueIds).OfType<T>().ToList();
            }
            return GetLValues<T>(session, lValueIds).OfType<T>().ToList();
        }

		public static void Insert(List<LValueEntity> lValues, IDBSession session)
		{
            Insert(session, lValues);
		}

        /// <summary>
        /// Removes the value the old permanent variable points to before inserting the new one, so
        /// the variable never has two stored values. The old value is looked up by its stored kind,
        /// which may differ from the new value's kind.
        /// </summary>
        public static void Set(IDBSession session, LValueEntity newValue, PermanentVariable oldPermanentVariable = null)
        {
            if (oldPermanentVariable != null)
            {
                var list = Get(session, oldPermanentVariable.ValueType, new List<Guid>() { oldPermanentVariable.ValueId });
                Delete(session, list);
            }

            Insert(session, new List<LValueEntity>() { newValue });
        }

        public static void Insert(IDBSession session, List<LValueEntity> lValues)
        {
            // Every registered action sees the full list and keeps only its own kind, so one mixed
            // list is stored in a single call. The order of kinds follows dictionary enumeration,
            // not value order.
            insertActions.Values.ForEach(e => e(session, lValues));
        }

        public static void Delete(IDBSession session, List<LValueEntity> lValues)
        {
            deleteActions.Values.ForEach(e => e(session, lValues));
        }

		#region LCode
		private static void DeleteLCodeCSharpEntity(IDBSession session, List<LValueEntity> lValues)
		{
            var codeEntities = lValues.OfType<LCodeCSharpEntity>().ToList();
			// Snippets with null References are skipped, so a snippet without references deletes
			// only its own row.
			var assemblyReferenceEntities = codeEntities.Where(e=>e.References != null).SelectMany(e=>e.References).ToList();
		    // Parent rows are removed before their references; any constraint between the two
		    // tables has to allow that order.
		    DeleteCommon(session, codeEntities);
            DeleteCommon(session, assemblyReferenceEntities);
        }

        private static void InsertLCodeCSharpEntity(IDBSession session, List<LValueEntity> lValues)
        {
            var codeEntities = lValues.OfType<LCodeCSharpEntity>().ToList();
            var assemblyReferenceEntities = codeEntities.Where(e => e.References != null).SelectMany(e => e.References).ToList();
            // Parents are written before references, so references can point at an existing
            // snippet row.
            InsertCommon(session, codeEntities);
            InsertCommon(session, assemblyReferenceEntities);
        }

        private static List<LValueEntity> GetLCodeCSharpEntityValues(IDBSession session, List<Guid> ids)
        {
            var lEntities = DBContainer.GetManager<IBaseEntityManager<LCodeCSharpEntity>>(session).Get(ids).ToList();
            var codeIds = lEntities.Select(e => e.Id).ToList();
            var assemblyReferenceDictionary = DBContainer.GetManager<IAssemblyReferenceEntityManager>(session).GetByCodeIds(codeIds)
                .GroupBy(e => e.LCodeId).ToDictionary(e => e.Key, e => e.ToList());
            foreach (var lEntity in lEntities)
            {
                List<AssemblyReferenceEntity> referenceEntities;
                // Snippets without any stored reference keep their References as loaded rather
                // than getting an empty list.
                if (assemblyReferenceDictionary.TryGetValue(lEntity.Id, out referenceEntities))
                {
                    lEntity.References = referenceEntities;
                }
            }

            return lEntities.OfType<LValueEntity>().ToList();
        }
        #endregion

		#region  LCollection
		private static void DeleteLCollection(IDBSession session, List<LValueEntity> lValues)
		{
            var collectionValues = lValues.OfType<LImageCollectionEntity>().ToList();
            var itemValues = collectionValues.Where(e => e.Items != null).SelectMany(e => e.Items).ToList();
            // Deletes the set rows before their item rows, matching the parent-first order used on
            // insert.
            DeleteCommon(session, collectionValues);
            DeleteCommon(session, itemValues);
		}

        private static void InsertLCollection(IDBSession session, List<LValueEntity> lValues)
		{
            var collectionValues = lValues.OfType<LImageCollectionEntity>().ToList();
            var itemValues = collectionValues.Where(e => e.Items != null).SelectMany(e => e.Items).ToList();
            InsertCommon(session, collectionValues);
            InsertCommon(session, itemValues);
		}

		private static List<LImageCollectionEntity> GetLImageCollectionValues(IDBSession session, List<Guid> ids)
		{
			var lEntities = DBContainer.GetManager<IBaseEntityManager<LImageCollectionEntity>>(session).Get(ids).ToList();
			var collectionIds = lEntities.Select(e => e.Id).ToList();
            var itemDictionary = DBContainer.GetManager<ILCollectionItemEntityManager<LImageCollectionItemEntity>>(session).GetByCollectionIds(collectionIds)
                .GroupBy(e => e.CollectionId).ToDictionary(e => e.Key, e => e.ToList());
			foreach(var lEntity in lEntities)
			{
				List<LImageCollectionItemEntity> itemEntities;
				// Sets with no stored items keep Items as loaded rather than getting an empty
				// list.
				if (itemDictionary.TryGetValue(lEntity.Id, out itemEntities))
				{
					lEntity.Items = itemEntities;
				}
			}
			return lEntities.ToList();
		}
		#endregion

        private static void DeleteCommon<T>(IDBSession session, List<T> lValues) where T : IBaseAsset, new()
        {
            var entityManager = DBContainer.GetManager<IBaseEntityManager<T>>(session);
            entityManager.Delete(lValues);
        }

		private static void InsertCommon<T>(IDBSession session, List<T> lValues) where T : IBaseAsset, new()
		{
		    var entityManager = DBContainer.GetManager<IBaseEntityManager<T>>(session);
		    entityManager.Insert(lValues);
		}

        public static List<LValueEntity> Get(IDBSession session, LValueEnum type, List<Guid> ids)
	    {
	        return GetFunc(type)(session, ids);
	    }

        /// <summary>
        /// Opens its own main session for the read; use the overload with a session to read inside
        /// a running unit of work.
        /// </summary>
        public static List<LValueEntity> Get(LValueEnum type, List<Guid> ids)
	    {
	        return DBSessionHelper.Main.Execute(session => GetFunc(type)(session, ids));
	    }

	    private static Func<IDBSession, List<Guid>, List<LValueEntity>> GetFunc(LValueEnum type)
	    {
	        switch (type)
	        {
	            case LValueEnum.Boolean:
	                return GetLValues<LBooleanEntity>;
	            case LValueEnum.Number:
	                return GetLValues<LNumberEntity>;
	            case LValueEnum.Date:
	                return GetLValues<LDateEntity>;
	            case LValueEnum.DateTime:
	                return GetLValues<LDateTimeEntity>;
	            case LValueEnum.Time:
	                return GetLValues<LTimeEntity>;
	            case LValueEnum.Text:
	                return GetLValues<LTextEntity>;
	            case LValueEnum.Position:
	                return GetLValues<LPositionEntity>;
	            case LValueEnum.Area:
	                return GetLValues<LAreaEntity>;
	            case LValueEnum.File:
	                return GetLValues<LFileEntity>;
	            case LValueEnum.Image:
	                return GetLValues<LImageEntity>;
	            case LValueEnum.DesktopElement:
	                return GetLValues<LDesktopElementEntity>;
	            case LValueEnum.WebElement:
	                return GetLValues<LWebElementEntity>;
	            case LValueEnum.CodeCSharpEntity:
	                return GetLCodeCSharpEntityValues;
	            case LValueEnum.ImageCollection:
	                return (session, list) => GetLImageCollectionValues(session, list).OfType<LValueEntity>().ToList();
	            case LValueEnum.Signal:
	                return GetLSignalValues;
	            default:
	                // Kinds without a case here, including any added to LValueEnum later, throw
	                // instead of returning nothing.
	                throw new ArgumentOutOfRangeException("type", type, null);
	        }
	    }

	    /// <summary>
	    /// Signals have no stored payload, so each id becomes a bare LValueEntity with no database
	    /// read. For example, two ids give two entities that carry only those ids.
	    /// </summary>
	    private static List<LValueEntity> GetLSignalValues(IDBSession session, List<Guid> ids)
		{
			return ids.Select(e => new LValueEntity() { Id = e }).ToList();
		}
		
		private static List<LValueEntity> GetLValues<T>(IDBSession session, List<Guid> ids) where T : LValueEntity, new()
		{
			var entityManager = DBContainer.GetManager<IBaseEntityManager<T>>(session);
			return entityManager.Get(ids).OfType<LValueEntity>().ToList();
		}

		public static List<T> GetLValueInfosByInfoId <T>(IDBSession session, List<Guid> ids) where T : LInfoValueEntity, new()
		{
			var manager = DBContainer.GetManager<ILValueInfoEntityManager<T>>(session);
			return manager.GetByValueInfoIds(ids);
		}
	}
}
