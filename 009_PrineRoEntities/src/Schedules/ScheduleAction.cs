using System;

namespace PrineRo.Entities.Schedules
{
    /// <summary>
    /// What a schedule does after a run (send a mail, call a URL, run a PowerShell script) and when.
    /// </summary>
    public class ScheduleAction : BaseAsset
    {
        public Guid ScheduleId { get; set; }

        public string Action { get; set; }

        public string Condition { get; set; }

        public int Quantity { get; set; }

        public string EmailTo { get; set; }

        public string EmailSubject { get; set; }

        public string EmailBody { get; set; }

        public string HttpRequestUrl { get; set; }

        public string HttpRequestHeaders { get; set; }

        public string HttpRequestPost { get; set; }

        public string PowershellScript { get; set; }

        public string PowershellUser { get; set; }

        public string PowershellPassword { get; set; }

        public string AutomationRunFolder { get; set; }
    }
}
