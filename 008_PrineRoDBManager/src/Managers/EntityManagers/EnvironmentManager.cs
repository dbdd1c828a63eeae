using PrineRo.DB.Manager.Managers.Base;
using PrineRo.Entities.Environments;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
    /// <summary>
    /// Environment subtypes are stored through the EnvironmentInfo mapping, so every subtype shares
    /// one table.
    /// </summary>
    internal class EnvironmentManager<T> : BaseDBSoftDeletableEntityManager<T> where T : EnvironmentInfo, new()
    {
        public EnvironmentManager(PrineRo.Base.DB.IMainDBSession session) : base(session)
        {
        }

        public override void Insert(T entity)
        {
            // The explicit type argument makes the base write to the EnvironmentInfo table rather
            // than one named for T.
            Session.Query.Insert<EnvironmentInfo>(Session.Connection, Session.Transaction, entity);
        }

        public override void Delete(T entity)
        {
            Session.Query.Delete<EnvironmentInfo>(Session.Connection, Session.Transaction, entity);
        }

        public override void Update(T entity)
        {
            Session.Query.Update<EnvironmentInfo>(Session.Connection, Session.Transaction, entity);
        }
    }

}
