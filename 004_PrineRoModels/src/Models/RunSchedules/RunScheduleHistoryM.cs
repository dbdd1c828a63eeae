using System;

namespace PrineRo.Models.Models.RunSchedules
{
    /// <summary>
    /// One event in a schedule's history and when it happened.
    /// </summary>
    public class RunScheduleHistoryM
    {
        public DateTime DateTime { get; set; }

        public string Event { get; set; }
    }
}
