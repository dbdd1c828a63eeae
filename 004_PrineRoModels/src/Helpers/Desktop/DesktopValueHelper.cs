using System;
using System.Linq;
using System.Windows;
using PrineRo.Common.Abstractions.DesktopUI.Runtime;
using PrineRo.Common.Constants;
using PrineRo.Models.Models.DesktopUI.Runtime;
using Condition = PrineRo.Common.Abstractions.DesktopUI.Runtime.IDesktopElementCondition;

namespace PrineRo.Models.Helpers.Desktop
{
    public static class DesktopValueHelper
    {
        /// <summary>
        /// Short display text. Null becomes "", and a Rect(1,2,3,4) becomes "[X:1 Y:2 W:3 H:4]".
        /// </summary>
        public static string GetPreviewValue(this object value)
        {
            if (value is null)
                return string.Empty;
            if (value is string text)
                return text;
            if (value is Rect rect)
                return $"[X:{rect.X} Y:{rect.Y} W:{rect.Width} H:{rect.Height}]";
            if (value is Point point)
                return $"[X:{point.X} Y:{point.Y}]";
            return value.ToString();
        }


        /// <summary>
        /// With no runtime conditions the search always starts at the desktop root. Otherwise the
        /// root condition decides.
        /// </summary>
        public static bool IsUseRootCondition(this IRuntimeDesktopStrategy strategy)
        {
            var checkRootCondition = strategy.RuntimeConditions?.Any() != true;
            if (checkRootCondition)
                return true;
            return IsUseRootCondition(strategy.RunTimeRootCondition);
        }

        /// <summary>
        /// True only for an And condition that has a control type and either has a
        /// ShellExperienceHost name or a type other than tooltip. Any other condition gives false.
        /// </summary>
        public static bool IsUseRootCondition(this IRuntimeDesktopStrategyCondition condition)
        {
            var conditions = (condition.Condition as AndDesktopElementCondition)?.GetConditions();
            // The name is the first string condition whose PropertyId is 0.
            var name = conditions?
                .OfType<StringDesktopElementCondition>()
                .FirstOrDefault(c => c.PropertyId == 0)?
                    .Value;
            var type = conditions?.OfType<ControlTypeDesktopElementCondition>()
                .Select(c => c.Value)
                .FirstOrDefault();
            var checkRootCondition = type != null
                                     && (string.Equals(name, "ShellExperienceHost",
                                             StringComparison.OrdinalIgnoreCase) ||
                                         !Equals(type, ControlTypeEnum.ToolTip));

            return checkRootCondition;
        }
    }
}
