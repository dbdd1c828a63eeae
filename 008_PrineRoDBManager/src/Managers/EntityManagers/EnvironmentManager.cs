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
        public EnvironmentManager(Base.DB.IMainDBSession session) : base(session)
        {
        }

        public override void Insert(T entity)
        {
            // The explicit type argument makes the base write to the EnvironmentInfo table rather
            // than one named for T.
            Insert<EnvironmentInfo>(entity);
        }

        public override void Delete(T entity)
        {
            Delete<EnvironmentInfo>(entity);
        }

        public override void Update(T entity)
        {
            Update<EnvironmentInfo>(entity);
        }
    }

}
