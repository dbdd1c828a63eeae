using System.IO;
using Calvanix.Models.Abstractions.Preferences;
using Newtonsoft.Json;
using PrineRo.AutomationController.Global.Preferences;
using PrineRo.Common.Global.Logging;
using PrineRo.DB.Manager;
using PrineRo.DB.Manager.UnitsOfWork;
using Unity;

namespace PrineRo.AutomationController
{
    /// <summary>
    /// The controller's start: reads controller.config beside the exe, creates or upgrades the
    /// databases in its assets folder, then migrates the old data found there.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// SQLite here has no encryption codec, so the databases are plain files.
        /// </summary>
        private const string DBPassword = "";

        public static void Main()
        {
            var config = Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), "controller.config");
            Start(JsonConvert.DeserializeObject<PreferencesData>(File.ReadAllText(config)));
            Repositories.MigrationProgressActor.Run();
        }

        public static void Start(IControllerPreferencesData preferences)
        {
            AppLogger.ConfigureConsoleTarget();
            var container = new UnityContainer();
            container.RegisterInstance(preferences);
            DBContainer.Initialize(container);
            InitializeUnitOfWork.InitializeCommandRegistry();
            InitializeUnitOfWork.Initialize(DBPassword);
            InitializeUnitOfWork.UpdateDbVersion(DBPassword);
        }
    }
}
