using System;

namespace PrineRo.Models.Models.RunSchedules
{
    /// <summary>
    /// Time of day, from Start to End, within which a schedule may start a run.
    /// </summary>
    public class DailyWindowPeriod
    {
        public TimeSpan Start { get; set; }

        public TimeSpan End { get; set; }
    }
}
