using PrineRo.Entities.Settings;

namespace PrineRo.AutomationStudio.XmlSerializers.Preferences
{
    /// <summary>
    /// The controller settings, one record per settings kind.
    /// </summary>
    public class SettingsModel
    {
        public CommonSettings CommonSettings { get; set; }

        public SmtpSettings SmtpSettings { get; set; }

        public WebCaseProxySettings WebCaseProxySettings { get; set; }

        public RetentionSettings RetentionSettings { get; set; }

        public SchedulerSettings SchedulerSettings { get; set; }

        public DefaultFlowSettings DefaultFlowSettings { get; set; }

        public CollaborationSettings CollaborationSettings { get; set; }

        public HttpProxySettings ControllerHttpProxySettings { get; set; }
    }
}
