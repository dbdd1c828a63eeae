using System.ComponentModel;

namespace PrineRo.Common.Abstractions.DesktopUI
{
    /// <summary>
    /// window levels 
    /// </summary>
    public enum DesktopUICondition
    {
        /// <summary>
        /// condition for chaild window
        /// </summary>
        [Description("Child")]
        Child,        
        /// <summary>
        /// condition for chaild window No.
        /// </summary>
        [Description("Child No.")]
        ChildN,
        /// <summary>
        /// condition for descendant window
        /// </summary>
        [Description("Descended")]
        Descended,
        /// <summary>
        /// condition for descendant window No.
        /// </summary>
        [Description("Descended No.")]
        DescendedN,      
        [Description("And")]
        And,
    }
}
