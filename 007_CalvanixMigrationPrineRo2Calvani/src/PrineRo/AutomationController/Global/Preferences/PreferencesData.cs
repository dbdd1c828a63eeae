using System.ComponentModel;
using System.IO;
using Calvanix.Migration.PrineRo2Calvanix;
using Calvanix.Models.Abstractions.Preferences;
using PrineRo.Common.Global.Preferences;

namespace PrineRo.AutomationController.Global.Preferences
{
    public sealed class PreferencesData : IControllerPreferencesData
    {
        /// <summary>
        /// The deserializer builds the object through this constructor and then overwrites keys
        /// found in the file, so missing keys keep these defaults. The DefaultValue attributes do
        /// not set values here.
        /// </summary>
        public PreferencesData()
        {
            ControllerPort = 9000;
            RestApiPort = 9001;
            SmtpServer = "localhost";
            SmtpPort = 25;
            SmtpAcceptAnyCertificate = false;
            // Assets and Logs resolve beside this assembly's location, not the working directory.
            AssetsFolder = IOHelper.PathCombine(Path.GetDirectoryName(GetType().Assembly.Location), "Assets");
            LogsFolder = IOHelper.PathCombine(Path.GetDirectoryName(GetType().Assembly.Location), "Logs");
            RetentionPolicyType = 1;
            RetentionPolicyNumber = 500;
            // Values are in seconds, so 3600 is one hour.
            ReruningRetentionPolicyInSecond = 3600;
            IsRemoveRunVideo = true;
            RemovePassedVideoOlderThenInSeconds = 3600;
            AreDefaultReportsCreated = false;
            AreDefaultDashboardsCreated = false;
            CountOfRangeResultKeyframes = 10;
            DebugMode = false;
            SchedulerMaxParallelExecutionsCount = 20;
            ControllerHttpProxySettings = new PreferencesHttpProxy();
        }

        public int ControllerPort { get; set; }

        public int RestApiPort { get; set; }

        public string AssetsFolder { get; set; }

        /// <summary>
        /// This has no default and stays null unless the file sets it.
        /// </summary>
        public string AutomationRunMediaFolder { get; set; }

        public string LogsFolder { get; set; }

        public string SmtpServer { get; set; }

        public ushort SmtpPort { get; set; }

        public string FromMailbox { get; set; }

        public string SmtpUserName { get; set; }

        public string SmtpPassword { get; set; }

        public bool SmtpAcceptAnyCertificate { get; set; }

        public int RetentionPolicyType { get; set; }

        public uint RetentionPolicyNumber { get; set; }

        public uint ReruningRetentionPolicyInSecond { get; set; }

        [DefaultValue(true)]
        public bool IsRemoveRunVideo { get; set; }

        public uint RemovePassedVideoOlderThenInSeconds { get; set; }

        public bool AreDefaultReportsCreated { get; set; }

        public bool AreDefaultDashboardsCreated { get; set; }

        public int CountOfRangeResultKeyframes { get; set; }

        [DefaultValue(false)]
        public bool DebugMode { get; set; }

        [DefaultValue(0)]
        public int WebProxy { get; set; }

        public string WebProxyAutoConfigUrl { get; set; }

        public string WebHttpProxy { get; set; }

        public string WebSslProxy { get; set; }

        public PreferencesHttpProxy ControllerHttpProxySettings { get; set; }

        public int SchedulerMaxParallelExecutionsCount { get; set; }
    }
}
