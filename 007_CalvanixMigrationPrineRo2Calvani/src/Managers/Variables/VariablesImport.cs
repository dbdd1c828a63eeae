using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PrineRo.Base.DB;
using PrineRo.DB.Manager;
using PrineRo.DB.Manager.Exceptions;
using PrineRo.DB.Manager.UnitsOfWork;
using PrineRo.Entities.Variables;
using PrineRo.Common.Global.Logging;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Variables
{
    /// <summary>
    /// Reads stored variables from the global asset JSON files and inserts them into the main
    /// database.
    /// </summary>
    internal static class VariablesImport
    {
        #region Private Fields

        private static readonly ILog logger = AppLogger.GetForCurrentClass();

        #endregion Private Fields

        #region Public Methods

        public static List<(PermanentVariable variable, PrineRo.Entities.LValues.LValueEntity value)> BuildImportsData()
        {
            var data = new List<(PermanentVariable variable, PrineRo.Entities.LValues.LValueEntity value)>();
            // A file that fails to read or parse is logged and skipped; the others still import.
            foreach(var path in IOHelper.EnumerateGlobalAssetFiles(ImportDataTypes.VariableType))
            {
                try
                {
                    var (variables, _) = BuildImportsData(path);
                    // A null list means the file deserialized to something other than a
                    // name-to-signal dictionary and contributes nothing.
                    if(variables != null)
                    {
                        data.AddRange(variables);
                    }
                }
                catch(Exception e)
                {
                    logger.Error(e, $"Could not build daschboard data from file:'{path}'");
                }
            }
            return data;
        }

        private static (List<(PermanentVariable variable, PrineRo.Entities.LValues.LValueEntity value)> data,
            Dictionary<string, PrineRo.Models.Models.LDataTypes.LSignal> model)
            BuildImportsData(string jsonPath)
        {
            // Keys of the dictionary become variable names, each value the stored signal.
            var model = JsonHelperMigration.Deserialize(File.ReadAllText(jsonPath), typeof(Dictionary<string,
                PrineRo.Models.Models.LDataTypes.LSignal>), null) as Dictionary<string, PrineRo.Models.Models.LDataTypes.LSignal>;
            if(model == null)
            {
                return (null, null);
            }
            return GetImportData(model);
        }

        public static (List<(PermanentVariable variable, PrineRo.Entities.LValues.LValueEntity value)> data,
            Dictionary<string, PrineRo.Models.Models.LDataTypes.LSignal> model) GetImportData
            (Dictionary<string, PrineRo.Models.Models.LDataTypes.LSignal> model)
        {
            return (model.Select(b => VariableImport.GetImportData(b.Key, b.Value)).ToList(), model);
        }

        /// <summary>
        /// All files are collected first, then inserted in one safe session call; any database
        /// error is rethrown as DbException.
        /// </summary>
        public static void Run()
        {
            var data = BuildImportsData();
            DBSessionHelper.Main.ExecuteSafe(session =>
            {
                VariableImport.Insert(session, data.Select(b => b.variable).ToList(), data.Select(b => b.value).ToList());
            },
            e =>
            {
                throw new DbException("Error occurred during variables importing.", e);
            });
        }

        #endregion Public Methods
    }
}
