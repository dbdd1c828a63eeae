using PrineRo.Entities.Environments;
using PrineRo.Entities.Schedules;

namespace PrineRo.Entities.API
{
    /// <summary>
    /// An environment as the public API returns it, with the schedules that use it.
    /// </summary>
    public class EnvironmentApiInfo
    {
        public EnvironmentApiInfo(EnvironmentInfo environment, ScheduleInfo[] schedules)
        {
            Environment = environment;
            Schedules = schedules;
        }

        public EnvironmentInfo Environment { get; }

        public ScheduleInfo[] Schedules { get; }
    }
}
