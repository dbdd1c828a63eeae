namespace PrineRo.Common.Abstractions.DesktopUI.Runtime
{
    public interface IDesktopConditionUpgrader
    {
        /// <summary>
        /// Returns a condition that may be a new object. Callers must use the returned value.
        /// </summary>
        IDesktopElementCondition Upgrade(IDesktopElementCondition condition);
    }
}
