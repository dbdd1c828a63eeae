namespace PrineRo.Common.Abstractions.DesktopUI.Runtime
{
    /// <summary>
    /// Every member is read-only. Occurrence is int? where the design-time condition holds a
    /// string.
    /// </summary>
    public interface IRuntimeDesktopStrategyCondition
    {
        /// <summary>
        /// Condition truth condtion for chaild and child level No. 
        /// </summary>
        DesktopUICondition ConditionType { get; }

        /// <summary>
        /// Default value
        /// </summary>
        int? Occurrence { get; }

        /// <summary>
        /// Condition truth condtion for compare properties 
        /// </summary>
        IDesktopElementCondition Condition { get; }

        /// <summary>
        /// Gets deep copy
        /// </summary>
        IRuntimeDesktopStrategyCondition GetCopy();
    }
}
