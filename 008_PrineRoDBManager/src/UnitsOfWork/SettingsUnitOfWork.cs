using System;
using System.Collections.Generic;

using PrineRo.Common.BusinessEntites;
using PrineRo.Common.Global.Logging;
using Calvanix.Models.Abstractions.Preferences;

using PrineRo.Base.DB;
using PrineRo.DB.Manager.Managers;
using PrineRo.Entities;
using PrineRo.Entities.Audit.Enums;
using PrineRo.Entities.Enums;
using PrineRo.Entities.Helpers;
using PrineRo.Entities.Settings;
using PrineRo.Entities.Settings.Enums;

namespace PrineRo.DB.Manager.UnitsOfWork
{
    public class SettingsUnitOfWork
    {
        private static readonly ILog logger = AppLogger.GetForCurrentClass();
        /// <summary>
        /// Every settings type is stored under this one fixed id, so each type has a single row.
        /// </summary>
        private static readonly Guid CommonSettingsId = Guid.Parse("12c45c9c-9c35-4336-9658-7c24976df9d6");

        /// <summary>
        /// Inserts when no row exists; when one exists, updates only if isUpdateExists is true,
        /// otherwise returns an empty list and leaves the stored values untouched.
        /// </summary>
        public static List<object> Save<T>(T asset, IDBWorkContext context, bool isUpdateExists = true) where T : IBaseAsset, new()
        {
            var session = context.DBSession;
            var existingAsset = CommonUnitOfWork.Get<T>(CommonSettingsId, session);
            if (existingAsset != null)
            {
                if (isUpdateExists)
                {
                    // The caller's Id is overwritten so the update always targets the shared row.
                    asset.Id = CommonSettingsId;
                    // Audit entries are written only when a message context exists; startup passes
                    // null, so its saves are never audited.
                    if (context.MessageContext != null)
                    {
                        // Types with no mapped event, such as CommonSettings or SchedulerSettings,
                        // are updated without an audit entry.
                        var updateEventType = GetUpdateAuditEventType(typeof(T));

                        if (updateEventType != null)
                        {
                            context.GenerateLogItem(
                                updateEventType.Value,
                                ObjectDiffHelper.GetObjectDiffDescription(asset, existingAsset));
                        }
                    }
                    return CommonUnitOfWork.Update(asset, session);
                }
            }
            else
            {
                asset.Id = CommonSettingsId;
                return CommonUnitOfWork.Insert(asset, session);
            }

            return new List<object>();
        }

        /// <summary>
        /// Exact type match only; a subclass of a listed settings type falls to default and gets no
        /// event.
        /// </summary>
        private static AuditEventType? GetUpdateAuditEventType(Type settingsType)
        {
            switch (settingsType)
            {
                case Type _ when settingsType == typeof(SmtpSettings):
                    return AuditEventType.ChangeSMTPSettings;
                case Type _ when settingsType == typeof(WebCaseProxySettings):
                    return AuditEventType.ChangeWebCaseProxySettings;
                case Type _ when settingsType == typeof(HttpProxySettings):
                    return AuditEventType.ChangeHTTPProxySettings;
                case Type _ when settingsType == typeof(DefaultFlowSettings):
                    return AuditEventType.ChangeDefaultFlowSettings;
                case Type _ when settingsType == typeof(RetentionSettings):
                    return AuditEventType.ChangeRetentionSettings;
                case Type _ when settingsType == typeof(CollaborationSettings):
                    return AuditEventType.ChangeCollaborationSettings;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Every save uses isUpdateExists false, so these defaults are written only on first start
        /// and never overwrite values a user has changed.
        /// </summary>
        public static void InitializeDefaultSettings()
        {
            // Any exception is caught and logged below instead of being rethrown, so startup
            // continues without the defaults.
            DBSessionHelper.Settings.ExecuteSafe(session =>
            {
                var context = DBWorkContext.Create(session, null);

                Save(
                    new CommonSettings
                    {
                        AreDefaultDashboardsCreated = false,
                        AreDefaultReportsCreated = false
                    },
                    context,
                    isUpdateExists: false);

                Save(
                    new SmtpSettings
                    {
                        Server = "localhost",
                        Port = 25,
                        AcceptAnyCertificate = false
                    },
                    context,
                    isUpdateExists: false);

                // The return value is discarded; only the resolution itself takes effect here.
                DBContainer.Get<IControllerPreferencesData>();
                
                Save(
                    new RetentionSettings
                    {
                        RetentionPolicyType = RetentionPoliciesEnum.NumberOfRuns,
                        RetentionPolicyNumber = 500,
                        ReruningRetentionPolicyInSecond = 3600,
                        IsRemoveRunVideo = true,
                        RemovePassedVideoOlderThenInSeconds = 3600,
                        IsUseScheduledRunsSettings = true,
                        PreviewRetentionPolicyType = RetentionPoliciesEnum.NumberOfRuns,
                        PreviewRetentionPolicyNumber = 500,
                        IsRemovePreviewRunVideo = true
                    },
                    context,
                    isUpdateExists: false);

                Save(
                    new SchedulerSettings
                    {
                        DebugMode = false,
                        SchedulerMaxParallelExecutionsCount = 20,
                        CountOfRangeResultKeyframes = 10
                    },
                    context,
                    isUpdateExists: false);

                Save(new WebCaseProxySettings(), context, isUpdateExists: false);

                Save(
                    new HttpProxySettings
                    {
                        BypassProxyInLocalConnection = true
                    },
                    context,
                    isUpdateExists: false);

                Save(
                    new DefaultFlowSettings
                    {
                        TimeoutSeconds = 600,
                        VideoQuality = VideoRecordingEnum.High,
                        OcrEngineMode = OcrEngine.NewEngine
                    },
                    context,
                    isUpdateExists: false);

                Save(
                    new CollaborationSettings
                    {
                        ForceSaveFlowComment = true
                    },
                    context,
                    isUpdateExists: false);
            },
            ex =>
            {
                logger.Error(ex, "Could not Save Settings before start");
            });
        }
    }
}
