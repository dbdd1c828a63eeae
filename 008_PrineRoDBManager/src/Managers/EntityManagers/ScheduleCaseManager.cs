using PrineRo.Entities.Schedules;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
    /// <summary>
    /// Manager for ScheduleFlow rows of a schedule.
    /// </summary>
    internal class ScheduleCaseManager<T> : BaseScheduleEntityManager<T> where T : ScheduleFlow, new()
    {
        public ScheduleCaseManager(PrineRo.Base.DB.IMainDBSession session) : base(session)
        {
        }
    }
}
