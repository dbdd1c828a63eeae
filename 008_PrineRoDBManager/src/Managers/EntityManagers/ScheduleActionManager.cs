using PrineRo.Entities.Schedules;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
    /// <summary>
    /// Schedule actions use the shared schedule manager behaviour unchanged.
    /// </summary>
    internal class ScheduleActionManager<T> : BaseScheduleEntityManager<T> where T : ScheduleAction, new()
    {
        public ScheduleActionManager(PrineRo.Base.DB.IMainDBSession session) : base(session)
        {
        }
    }
}
