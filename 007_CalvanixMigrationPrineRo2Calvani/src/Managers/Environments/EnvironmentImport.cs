using System.Collections.Generic;

using Calvanix.Migration.PrineRo2Calvanix.Managers;

using PrineRo.Base.DB;
using PrineRo.DB.Manager;
using PrineRo.DB.Manager.UnitsOfWork;
using PrineRo.Entities;
using PrineRo.Entities.Environments;
using PrineRo.Models.Models;
using PrineRo.Models.Models.Assets;
using PrineRo.Models.Models.Environments;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Environments
{
    internal static class EnvironmentImport
    {
        /// <summary>
        /// Pairs the mapped environment with its hierarchy node so both can be inserted together
        /// later.
        /// </summary>
        public static (EnvironmentInfo environment, EnvironmentHierarchy hierarchy) GetImportData(EnvironmentM model)
        {
            var environment = EnvironmentsMapper.Map(model);
            var hierarchy = EnvironmentUnitOfWork.CreatEnvironmentHierarchy(environment);
            return (environment, hierarchy);
        }

        /// <summary>
        /// Inserts in list order, so callers control the insertion order; each pair goes through
        /// EnvironmentUnitOfWork with the flag set to true.
        /// </summary>
        internal static
        void Insert(IDBWorkContext context, List<(EnvironmentInfo environment, EnvironmentHierarchy hierarchy)> environments)
            => environments
                .ForEach(
                    b => EnvironmentUnitOfWork.Insert(context, b.environment, b.hierarchy, true)
                );
    }
}
