using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;


namespace PrineRo.DB.Manager.Managers.Base
{

    /// <summary>
    /// Generic CRUD over one asset table; writes join the session transaction, reads use only the
    /// connection.
    /// </summary>
    internal abstract class BaseDBEntityManager<T> : BaseDBManager, IBaseEntityManager<T>
        where T : global::PrineRo.Entities.BaseAsset, new()
    {
        protected BaseDBEntityManager(IDBSession session) : base(session)
        {
        }

        public virtual T Get(Guid id)
        {
            // Returns null when no row matches the id.
            var result = Session.Query.Get<T>(Session.Connection, id);
            return result?.FirstOrDefault();
        }

        public virtual IEnumerable<T> Get(System.Collections.Generic.List<Guid> ids)
        {
            var result = Session.Query.Get<T>(Session.Connection, ids);
            return result;
        }

        public virtual IEnumerable<T> Get()
        {
            var result = Session.Query.Get<T>(Session.Connection);
            return result;
        }

        public virtual void Insert(T entity)
        {
            // Runs inside the session transaction, so nothing is stored until the session commits.
            Session.Query.Insert(Session.Connection, Session.Transaction, entity);
        }

        public virtual void Insert(List<T> entity)
        {
            Session.Query.Insert(Session.Connection, Session.Transaction, entity);
        }

        /// <summary>
        /// A row with the same key is replaced rather than raising a conflict.
        /// </summary>
        public void InsertOrReplace(T entity)
        {
            Session.Query.InsertOrReplace(Session.Connection, Session.Transaction, entity);
        }

        public virtual void Update(T entity)
        {
            Session.Query.Update(Session.Connection, Session.Transaction, entity);
        }

        public virtual void Delete(T entity)
        {
            Session.Query.Delete(Session.Connection, Session.Transaction, entity);
        }

        public virtual void Delete(System.Collections.Generic.List<T> entity)
        {
            // A null or empty list does nothing.
            if (entity?.Any() != true)
            {
                return;
            }

            // One delete per entity, all inside the same transaction.
            foreach (var it in entity)
            {
                Session.Query.Delete(Session.Connection, Session.Transaction, it);
            }
        }

        /// <summary>
        /// Uses the registered select-all command for the table named after T.
        /// </summary>
        protected string GetSelectAllQuery()
        {
            return
                DB.SQLite.CommandRegistry.Instance.GetCommand(
                    typeof(T).Name,
                    CommandType.SelectAll
                );
        }
    }
}
