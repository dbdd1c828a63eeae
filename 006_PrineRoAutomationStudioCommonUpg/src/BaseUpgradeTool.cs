using PrineRo.Common.Global.Logging;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace PrineRo.AutomationStudio.Common.UpgradeTools
{
    /// <summary>
    /// Template for upgrading one saved file: load, check, run each worker in order, stamp the
    /// version, validate, then write back.
    /// </summary>
    public abstract class BaseUpgradeTool
    {
        protected ILog Logger = AppLogger.GetForCurrentClass();

        protected abstract JObject LoadJobject(string filePath);

        protected abstract void SaveJobject(JObject jObject, string filePath);

        protected abstract IEnumerable<IUpgradeWorker> GetWorkers();

        protected abstract bool ValidateObject<TModel>(JObject jObject);

        protected abstract void UpdateVersion();

        protected abstract bool ShouldBeUpgraded();

        public void Upgrade<TModel>(string filePath)
        {
            try
            {
                JObject jObject = LoadJobject(filePath);
                // ShouldBeUpgraded runs after LoadJobject because subclasses set the state it
                // reads while loading.
                if (jObject == null || !ShouldBeUpgraded())
                {
                    return;
                }

                Logger.Info($"Start upgrading file: {filePath}");
                foreach (IUpgradeWorker worker in GetWorkers())
                {
                    try
                    {
                        worker.Upgrade(jObject);
                    }
                    catch (Exception e)
                    {
                        // The first failing worker stops the run, so nothing is saved and the file
                        // on disk keeps its previous content.
                        Logger.Error(e, $"Failed upgrade '{filePath}' to version '{worker.Version}'.");
                        return;
                    }
                }
                
                // The version is stamped before validation, so a saved file always carries the new
                // version.
                UpdateVersion();

                // Only a file that passes validation is written; otherwise the original is left
                // untouched.
                if (ValidateObject<TModel>(jObject))
                {
                    SaveJobject(jObject, filePath);
                    Logger.Info($"Successfull upgrade file: {filePath}");
                }
                else
                {
                    Logger.Warn($"Unsuccessfull upgrading file: {filePath}");
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, $"Unsuccessfull upgrading file: {filePath}");
            }
        }
    }
}
