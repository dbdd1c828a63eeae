using PrineRo.Entities.Schedules;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
    /// <summary>
    /// Manager for variables attached to schedules.
    /// </summary>
    internal class ScheduleVariableManager<T> : BaseScheduleEntityManager<T> where T : ScheduleVariable, new()
    {
        public ScheduleVariableManager(PrineRo.Base.DB.IMainDBSession session) : base(session)
        {
        }
    }
}
