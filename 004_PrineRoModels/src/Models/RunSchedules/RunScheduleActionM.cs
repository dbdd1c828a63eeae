namespace PrineRo.Models.Models.RunSchedules
{
    /// <summary>
    /// Something a schedule does after its runs when Condition holds: send an email, call a URL,
    /// run a PowerShell script or keep the automation runs in a folder.
    /// </summary>
    public class RunScheduleActionM
    {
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
