using PrineRo.Entities.Schedules;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
    /// <summary>
    /// Manager for environment rows attached to schedules.
    /// </summary>
    internal class ScheduleEnvironmentManager<T> : BaseScheduleEntityManager<T> where T : ScheduleEnvironment, new()
    {
        public ScheduleEnvironmentManager(PrineRo.Base.DB.IMainDBSession session) : base(session)
        {
        }
    }
}
