using Calvanix.Models.Abstractions.Preferences;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Upgrader.Abstractions;
using PrineRo.DB.Manager.Upgrader.AutomationRunDBUpgrader.Workers;
using System.IO;

namespace PrineRo.DB.Manager.Upgrader.AutomationRunDBUpgrader
{
    /// <summary>
    /// Workers are registered in version order; V3 needs the keyframe database file path, built
    /// from the assets folder and the keyframe database name.
    /// </summary>
    public class AutomationRunDBUpgrader : BaseUpgrader<IAutomationRunDBContext>
    {
        public AutomationRunDBUpgrader()
        {
            RegisterUpgraders(new AutomationRunDBUpgraderWorkerV2());
            var assetsFolder = DBContainer.Get<IControllerPreferencesData>().AssetsFolder;
            var keyframeDBContext = DBContainer.Get<IKeyframeDBContext>();
            RegisterUpgraders(new AutomationRunDBUpgraderWorkerV3(new AutomationRunDBUpgraderWorkerV3.UpgraderV3Variables(Path.Combine(assetsFolder, keyframeDBContext.DBName))));
            RegisterUpgraders(new AutomationRunDBUpgraderWorkerV17());
        }
    }
}
