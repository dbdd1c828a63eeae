using PrineRo.AutomationController.Global.Preferences;
using PrineRo.AutomationStudio.XmlSerializers.Preferences;
using PrineRo.Base.DB;
using PrineRo.DB.Manager;
using PrineRo.DB.Manager.UnitsOfWork;
using PrineRo.Entities.Settings;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Settings
{
    /// <summary>
    /// Builds settings records from the old global preferences and saves them in the given work
    /// context.
    /// </summary>
    internal static class SettingsImport
    {
        #region Public Methods

        public static void Run(IDBWorkContext context)
        {
            var settings = GetImportModel();
            Insert(context, settings);
        }

        /// <summary>
        /// The controller HTTP proxy record is saved only when the mapper created one, that is,
        /// when the old proxy had an address.
        /// </summary>
        private static void Insert(IDBWorkContext context, SettingsModel settings)
        {
            SettingsUnitOfWork.Save<CommonSettings>(settings.CommonSettings, context, true);
            SettingsUnitOfWork.Save<RetentionSettings>(settings.RetentionSettings, context, true);
            SettingsUnitOfWork.Save<SchedulerSettings>(settings.SchedulerSettings, context, true);
            SettingsUnitOfWork.Save<SmtpSettings>(settings.SmtpSettings, context, true);
            SettingsUnitOfWork.Save<WebCaseProxySettings>(settings.WebCaseProxySettings, context, true);
            if(settings.ControllerHttpProxySettings != null)
            {
                SettingsUnitOfWork.Save<HttpProxySettings>(settings.ControllerHttpProxySettings, context, true);
            }
        }

        /// <summary>
        /// Reads preferences from the shared PreferencesMigrateManager instance, so it must be
        /// loaded before this runs.
        /// </summary>
        public static SettingsModel GetImportModel()
        {
            var settings = new SettingsModel();
            SettingsMapper.Map(PreferencesMigrateManager.Instance.Preferences, settings);
            return settings;
        }

        #endregion Public Methods
    }
}
