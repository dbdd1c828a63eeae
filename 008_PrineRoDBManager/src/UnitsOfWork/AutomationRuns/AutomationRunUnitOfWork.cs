using System;
using System.IO;
using System.IO.Compression;

using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.Entities.AutomationRuns;

using Newtonsoft.Json;

namespace PrineRo.DB.Manager.UnitsOfWork.AutomationRuns
{
    public static class AutomationRunUnitOfWork
    {
        /// <summary>
        /// Inserts only when no row with this Id exists; an existing run is left as stored, so
        /// calling this twice with different data keeps the first version.
        /// </summary>
        public static void Insert(AutomationRun model, PrineRo.Base.DB.IDBSession session)
        {
            var entityManager = DBContainer.GetManager<IBaseEntityManager<AutomationRun>>(session);
            var automationRun = entityManager.Get(model.Id);
            if (automationRun == null)
            {
                entityManager.Insert(model);
            }
        }

        /// <summary>
        /// Returns the path of a temporary zip holding the run as a single JSON entry, or null when
        /// the run is not found. The caller owns the returned file and must delete it.
        /// </summary>
        public static string ZipAutomationRun(Guid automationRunId)
        {
            string zipPath = null;
            zipPath = Path.GetTempFileName();

            // The JSON is written to a second temp file first and then copied into the archive
            // entry.
            var tempPath = Path.GetTempFileName();

            var automationRun = AutomationRunItemUnitOfWork.GetAutomationRun(automationRunId);
            // On this path neither temp file created above is deleted.
            if (automationRun == null)
            {
                return null;
            }

            var json = JsonConvert.SerializeObject(automationRun);
            File.WriteAllText(tempPath, json);
            using (FileStream zipToOpen = File.OpenWrite(zipPath))
            {
                using (ZipArchive archive = new ZipArchive(zipToOpen, ZipArchiveMode.Create))
                {
                    var logFileEntry = archive.CreateEntry("Automation run.json");

                    using (Stream entryStream = logFileEntry.Open())
                    {
                        using (FileStream fileStream = File.OpenRead(tempPath))
                        {
                            fileStream.CopyTo(entryStream);
                        }
                    }
                }
            }
            // Failure to remove the intermediate file is ignored so that the export still returns
            // a usable zip.
            try
            {
                File.Delete(tempPath);
            }
            catch (Exception)
            {
            }

            return zipPath;
        }
    }
}
