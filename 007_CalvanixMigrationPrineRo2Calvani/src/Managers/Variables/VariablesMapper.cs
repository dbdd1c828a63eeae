using System;
using System.Text;
using PrineRo.DB.Manager.UnitsOfWork;
using PrineRo.Entities.LValues;
using PrineRo.Entities.Variables;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Cases.Convertors;
using PrineRo.Models.Models.LDataTypes;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Variables
{
    internal static class VariablesMapper
    {
        #region Internal Methods

        /// <summary>
        /// The converted value entity supplies its Id and type, so the variable points at a value
        /// that must be inserted with it.
        /// </summary>
        internal static (PermanentVariable variable, LValueEntity value) Map(string name, LSignal value)
        {
            var val = LSignalEntityConverter.Convert(value);
            return (new PermanentVariable
            {
                Name = name,
                ValueType = val.LType,
                ValueId = val.Value.Id
            }, val.Value);
        }

        #endregion Internal Methods
    }
}
