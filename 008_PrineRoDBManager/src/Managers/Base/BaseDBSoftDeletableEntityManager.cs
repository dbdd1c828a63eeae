using System.Linq;
using PrineRo.Base.DB;
using PrineRo.Entities;

namespace PrineRo.DB.Manager.Managers.Base
{
    /// <summary>
    /// Delete only marks rows with IsDeleted and keeps them in the table.
    /// </summary>
    internal abstract class BaseDBSoftDeletableEntityManager<T> : BaseDBEntityManager<T>
        where T : SoftDeletableAsset, new()
    {
        /// <summary>
        /// Filter fragment for queries that must skip soft-deleted rows.
        /// </summary>
        protected static readonly string ExcludeDeletedConditionScript = "IsDeleted = 0";

        protected BaseDBSoftDeletableEntityManager(IDBSession session) : base(session)
        {
        }

        public override void Delete(T entity)
        {
            // Sets the flag on the caller's object too, so it reads as deleted after the call.
            entity.IsDeleted = true;
            Session.Query.Update(Session.Connection, Session.Transaction, entity);
        }

        public override void Delete(System.Collections.Generic.List<T> entity)
        {
            // A null or empty list does nothing.
            if (entity?.Any() != true)
            {
                return;
            }

            entity.ForEach(it => { it.IsDeleted = true; });

            // Flags are set first, then each entity goes through the single-item Delete above, so
            // each one is updated.
            entity.ForEach(it => Delete(it));
        }
    }
}
