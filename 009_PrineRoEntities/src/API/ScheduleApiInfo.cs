using PrineRo.Entities.Environments;
using PrineRo.Entities.Schedules;

namespace PrineRo.Entities.API
{
    /// <summary>
    /// A schedule as the public API returns it, with the environments it runs on.
    /// </summary>
    public class ScheduleApiInfo
    {
        public ScheduleInfo Schedule { get; private set; }

        public EnvironmentInfo[] Environments { get; private set; }

        public static ScheduleApiInfo CreateScheduleApiInfo(ScheduleInfo schedule, EnvironmentInfo[] environments)
        {
            return new ScheduleApiInfo { Schedule = schedule, Environments = environments };
        }
    }
}
