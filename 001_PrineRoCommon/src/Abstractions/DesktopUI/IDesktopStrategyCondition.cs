using System.Collections.Generic;
using PrineRo.Common.Abstractions.DesktopUI.Runtime;

namespace PrineRo.Common.Abstractions.DesktopUI
{
    /// <summary>
    /// Element conditions for a specific window layout
    /// </summary>
    public interface IDesktopStrategyCondition
    {
        /// <summary>
        /// Condition truth condtion for chaild and child level No. 
        /// </summary>
        DesktopUICondition ConditionType { get; set; }

        /// <summary>
        /// Default value
        /// </summary>
        string Occurrence { get; set; }

        /// <summary>
        /// List of expressions
        /// </summary>
        List<IStrategyExpression> Expressions { get; set; }
        
        /// <summary>
        /// Gets the deep copy of the current desktop strategy condition
        /// </summary>
        IDesktopStrategyCondition GetCopy();

        /// <summary>
        /// Gets the copy of the runtime strategy condition
        /// </summary>
        /// <param name="fields">The fields used for dynamic value.</param>
        /// <returns></returns>
        IRuntimeDesktopStrategyCondition GetRuntimeCopy(IReadOnlyList<IDynamicFieldsModel> fields);
    }
}
