using System.Collections.Generic;
using PrineRo.Common.Abstractions.DesktopUI.Runtime;

namespace PrineRo.Common.Abstractions.DesktopUI
{
    public interface IDesktopStrategy
    {        
        /// <summary>
        /// Child conditions without the RootCondition
        /// It is the collection of window conditions
        /// Default condition - Condition/Root -  no conditions
        /// </summary>
        List<IDesktopStrategyCondition> Conditions { get; set; }

        /// <summary>
        /// The first conditions without the parents
        /// Defaul condition - Condition/Root
        /// </summary>
        IDesktopStrategyCondition RootCondition { get; set; }

        /// <summary>
        /// Default value
        /// </summary>
        string Occurrence { get; set; }
        
        /// <summary>
        /// GetCopy keeps the editable form. GetRuntimeCopy resolves dynamic values from fields and
        /// turns the string Occurrence into int?.
        /// </summary>
        IDesktopStrategy GetCopy();

        IRuntimeDesktopStrategy GetRuntimeCopy(IReadOnlyList<IDynamicFieldsModel> fields);

        bool IsSelectedForExecute { get; set; }
    }
}
