using System;
using PrineRo.AutomationController.Global.Preferences;
using PrineRo.AutomationStudio.XmlSerializers.Preferences;
using PrineRo.Common.Extensions;
using PrineRo.Entities.Settings;
using PreferencesData = PrineRo.AutomationController.Global.Preferences.PreferencesData;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Settings
{
    /// <summary>
    /// Maps old preference fields onto fresh settings objects; every settings object is replaced,
    /// not merged.
    /// </summary>
    internal static class SettingsMapper
    {
        public static void Map(this PreferencesData preferencesData, SettingsModel settingsModel)
        {
            settingsModel.CommonSettings = new CommonSettings();
            settingsModel.CommonSettings.AreDefaultDashboardsCreated = preferencesData.AreDefaultDashboardsCreated;
            // Both flags come from the same dashboards preference.
            settingsModel.CommonSettings.AreDefaultReportsCreated = preferencesData.AreDefaultDashboardsCreated;

            settingsModel.SmtpSettings = new SmtpSettings();
            settingsModel.SmtpSettings.Username = preferencesData.SmtpUserName;
            settingsModel.SmtpSettings.Server = preferencesData.SmtpServer;
            settingsModel.SmtpSettings.Port = preferencesData.SmtpPort;
            settingsModel.SmtpSettings.AcceptAnyCertificate = preferencesData.SmtpAcceptAnyCertificate;
            settingsModel.SmtpSettings.FromMailbox = preferencesData.FromMailbox;
            settingsModel.SmtpSettings.Password = preferencesData.SmtpPassword;

            settingsModel.WebCaseProxySettings = new WebCaseProxySettings();
            settingsModel.WebCaseProxySettings.ProxyType = (PrineRo.Entities.Enums.WebCaseProxyType)preferencesData.WebProxy;
            settingsModel.WebCaseProxySettings.HttpProxy = preferencesData.WebHttpProxy;
            settingsModel.WebCaseProxySettings.ProxyAutoConfigUrl = preferencesData.WebProxyAutoConfigUrl;
            settingsModel.WebCaseProxySettings.SslProxy = preferencesData.WebSslProxy;

            settingsModel.RetentionSettings = new RetentionSettings();
            settingsModel.RetentionSettings.IsRemoveRunVideo = preferencesData.IsRemoveRunVideo;
            // These casts to Int32 truncate without a check if the source type is wider; values
            // beyond Int32 range wrap in an unchecked context.
            settingsModel.RetentionSettings.RemovePassedVideoOlderThenInSeconds = (Int32)preferencesData.RemovePassedVideoOlderThenInSeconds;
            settingsModel.RetentionSettings.ReruningRetentionPolicyInSecond = (Int32)preferencesData.ReruningRetentionPolicyInSecond;
            settingsModel.RetentionSettings.RetentionPolicyNumber = (Int32)preferencesData.RetentionPolicyNumber;
            settingsModel.RetentionSettings.RetentionPolicyType = (PrineRo.Entities.Settings.Enums.RetentionPoliciesEnum)preferencesData.RetentionPolicyType;

            // Preview retention copies the scheduled-run retention values, so after migration both
            // policies start identical.
            settingsModel.RetentionSettings.IsUseScheduledRunsSettings = true;
            settingsModel.RetentionSettings.PreviewRetentionPolicyNumber = (Int32)preferencesData.RetentionPolicyNumber;
            settingsModel.RetentionSettings.PreviewRetentionPolicyType = (PrineRo.Entities.Settings.Enums.RetentionPoliciesEnum)preferencesData.RetentionPolicyType;
            settingsModel.RetentionSettings.IsRemovePreviewRunVideo = preferencesData.IsRemoveRunVideo;

            settingsModel.SchedulerSettings = new SchedulerSettings();
            settingsModel.SchedulerSettings.DebugMode = preferencesData.DebugMode;
            settingsModel.SchedulerSettings.CountOfRangeResultKeyframes = preferencesData.CountOfRangeResultKeyframes;
            settingsModel.SchedulerSettings.SchedulerMaxParallelExecutionsCount = preferencesData.SchedulerMaxParallelExecutionsCount;

            // A proxy without an address is dropped entirely, leaving ControllerHttpProxySettings
            // null; credentials are copied only when present.
            if(preferencesData.ControllerHttpProxySettings != null
                && preferencesData.ControllerHttpProxySettings.Address.NotIsNullOrEmpty())
            {
                settingsModel.ControllerHttpProxySettings = new HttpProxySettings();
                settingsModel.ControllerHttpProxySettings.BypassProxyInLocalConnection = preferencesData.ControllerHttpProxySettings.BypassProxyInLocalConnection;
                settingsModel.ControllerHttpProxySettings.Address = preferencesData.ControllerHttpProxySettings.Address;
                if(preferencesData.ControllerHttpProxySettings.Credentials != null && !preferencesData.ControllerHttpProxySettings.Credentials.IsEmpty)
                {
                    settingsModel.ControllerHttpProxySettings.UserName = preferencesData.ControllerHttpProxySettings.Credentials.UserName;
                    settingsModel.ControllerHttpProxySettings.Domain = preferencesData.ControllerHttpProxySettings.Credentials.Domain;
                    settingsModel.ControllerHttpProxySettings.Password = preferencesData.ControllerHttpProxySettings.Credentials.Password;
                }
            }

            // These two are left null so nothing is saved for them.
            settingsModel.DefaultFlowSettings = null;
            settingsModel.CollaborationSettings = null;
        }
    }
}
