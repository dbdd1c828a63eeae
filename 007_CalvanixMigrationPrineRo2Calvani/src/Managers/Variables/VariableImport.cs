using System.Collections.Generic;
using PrineRo.Base.DB;
using PrineRo.DB.Manager;
using PrineRo.DB.Manager.UnitsOfWork;
using PrineRo.Entities.LValues;
using PrineRo.Entities.Variables;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects;
using PrineRo.Models.Models.LDataTypes;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Variables
{
    /// <summary>
    /// Thin entry point pairing a named signal with its variable record and value entity.
    /// </summary>
    internal static class VariableImport
    {
        #region Public Methods

        public static (PermanentVariable variable, LValueEntity value) GetImportData(string name, LSignal value)
        {
            return VariablesMapper.Map(name, value);
        }

        /// <summary>
        /// Variables are inserted before their values, in the same session.
        /// </summary>
        public static void Insert(IMainDBSession session, List<PermanentVariable> variables, List<LValueEntity> values)
        {
            VariablesUnitOfWork.Insert(variables, session);
            LValueUnitOfWork.Insert(session, values);
        }

        #endregion Public Methods
    }
}
