using System.Collections.Generic;
using PrineRo.Common.Abstractions.DesktopUI.Runtime;

namespace PrineRo.Common.Abstractions.DesktopUI
{
    /// <summary>
    /// Criteria for element search
    /// </summary>
    public interface IStrategyExpression
    {
        /// <summary>
        /// Gets the value of the expression
        /// </summary>
        object GetPresentValue();

        /// <summary>
        /// PropertyId is an int. GetRuntimeCondition builds the matching runtime condition using
        /// fields for dynamic values.
        /// </summary>
        int PropertyId { get; set; }
        
        /// <summary>
        /// Gets deep copy
        /// </summary>
        IStrategyExpression GetCopy();

        /// <summary>
        /// Gets runtime condition
        /// </summary>
        /// <param name="fields">Fields used for dynamic values.</param>
        IDesktopElementCondition GetRuntimeCondition(IReadOnlyList<IDynamicFieldsModel> fields);

        /// <summary>
        /// Preview text, separate from GetPresentValue, which returns the raw object.
        /// </summary>
        string GetPreviewValue();
    }
}
