using System.IO;
using System.Reflection;
using PrineRo.AutomationController.Global.Preferences;
using PrineRo.Logic.Helpers;

namespace Calvanix.Migration.PrineRo2Calvanix
{
    internal sealed class PreferencesMigrateManager
    {
        /// <summary>
        ///     Holds the singleton instance of the <see cref="PreferencesMigrateManager" /> class.
        /// </summary>
        public static readonly PreferencesMigrateManager Instance;

        /// <summary>
        ///     Holds the private fields.
        /// </summary>
        private PreferencesData _preferences;

        /// <summary>
        ///     The absolute path of the preferences file.
        /// </summary>
        public static string PreferencesPath { get; set; }

        /// <summary>
        ///     An instance of the <see cref="PreferencesData" /> class holding the api preferences.
        /// </summary>
        public PreferencesData Preferences
        {
            get
            {
                // Loads lazily on first read from PreferencesPath, so the path must be set before
                // the first access. A null result is reloaded on the next access.
                if (_preferences == null)
                    Instance.LoadPreferences();
                return _preferences;
            }
            set => _preferences = value;
        }

        /// <summary>
        ///     This load the preferences.
        /// </summary>
        public void LoadPreferences()
        {
            // A null type map selects the Auto type handling in MigrationSettings.
            Preferences = JsonHelperMigration.Deserialize(File.ReadAllText(PreferencesPath), typeof(PreferencesData), null) as
                PreferencesData;
        }

        /// <summary>
        /// The default path is controller.config beside the entry assembly, falling back to the
        /// executing assembly when no entry assembly exists.
        /// </summary>
        static PreferencesMigrateManager()
        {
            Instance = new PreferencesMigrateManager();
            PreferencesPath = IOHelper.PathCombine(FileHelper.GetDirectoryPathFromFilePath(
                (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).Location), "controller.config");
        }
    }
}
