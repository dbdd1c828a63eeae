using System.Collections.Generic;
using System.Linq;
using PrineRo.Common.Abstractions;
using PrineRo.Common.Abstractions.DesktopUI;
using PrineRo.Common.Abstractions.DesktopUI.Runtime;
using PrineRo.Common.Extensions;
using PrineRo.Models.Models.DesktopUI.Runtime;

namespace PrineRo.Models.Models.DesktopUI
{
    public class DesktopStrategyCondition : IDesktopStrategyCondition
    {
        public DesktopUICondition ConditionType { get; set; }
        public string Occurrence { get; set; }

        public DesktopStrategyCondition()
        {
            Expressions = new List<IStrategyExpression>();
            ConditionType = DesktopUICondition.And;
        }

        /// <summary>
        /// Each expression is copied, so the new condition shares none with the source. A null
        /// expressions throws when Select runs.
        /// </summary>
        public DesktopStrategyCondition(IEnumerable<IStrategyExpression> expressions, DesktopUICondition condition = DesktopUICondition.And, string occurrence = null)
            : this()
        {
            ConditionType = condition;
            Expressions = expressions.Select(c => c.GetCopy()).ToList();
            Occurrence = occurrence;
        }

        public List<IStrategyExpression> Expressions { get; set; }

        public IDesktopStrategyCondition GetCopy()
        {
            // The copy shares no expression objects with this condition.
            return new DesktopStrategyCondition(Expressions.Select(c => c.GetCopy()), ConditionType, Occurrence);
        }



        /// <summary>
        /// The expressions are always combined into an AndDesktopElementCondition. ConditionType
        /// travels separately on the runtime object.
        /// </summary>
        public IRuntimeDesktopStrategyCondition GetRuntimeCopy(IReadOnlyList<IDynamicFieldsModel> fields)
        {
            var occurence = DesktopStrategyRunTimeHelper.GetRunTimeOccurrence(Occurrence, fields);
            var condition = new RuntimeDesktopStrategyCondition(AndDesktopElementCondition.Create(Expressions.Select(c => c.GetRuntimeCondition(fields)).ToArray()), ConditionType, occurence);
            return condition;
        }
    }
}
