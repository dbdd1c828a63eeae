using PrineRo.Common.Extensions;

namespace PrineRo.Common.Abstractions.UIElements
{
    public interface IAutomationUICondition
    {
        /// <summary>
        /// Same check signature as IDesktopElementCondition.IsSatisfies, without the copy and
        /// conversion members.
        /// </summary>
        bool IsSatisfies(IAutomationElement element);
    }
}
