using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Automation;
using PrineRo.Common.Abstractions.DesktopUI.Runtime;
using PrineRo.Common.Extensions;

namespace PrineRo.Models.Models.DesktopUI.Runtime
{
    public class AndDesktopElementCondition
        : IDesktopElementCondition
    {


        /// <summary>
        /// Equal when both hold the same conditions in the same order. A null Conditions on either
        /// side makes SequenceEqual throw.
        /// </summary>
        protected bool Equals(AndDesktopElementCondition other)
        {
            return Conditions.SequenceEqual(other.Conditions);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            if (obj.GetType() != GetType())
                return false;

            return Equals((AndDesktopElementCondition)obj);
        }

        public override int GetHashCode()
        {
            return Conditions?.Aggregate(17, (h, c) => unchecked(h * 31 + (c?.GetHashCode() ?? 0))) ?? 0;
        }

        public IDesktopElementCondition[] Conditions { get; set; }

        public List<IDesktopElementCondition> GetConditions()
        {
            return Conditions.Select(c => c.GetCopy()).ToList();
        }

        /// <summary>
        /// Leaves Conditions null, which IsSatisfies and PreCondition treat as matching everything.
        /// </summary>
        public AndDesktopElementCondition() { }

        private AndDesktopElementCondition(params IDesktopElementCondition[] conditions)
        {
            // The array is copied, so later changes to the caller's array don't reach this
            // condition. A null array throws.
            Conditions = conditions.ToArray();
        }

        public static AndDesktopElementCondition Create(params IDesktopElementCondition[] conditions)
        {
            return new AndDesktopElementCondition(conditions);
        }

        /// <summary>
        /// True for a null or empty Conditions. Stops at the first condition that fails.
        /// </summary>
        public bool IsSatisfies(IAutomationElement element)
        {
            return Conditions?.All(c => c.IsSatisfies(element)) ?? true;
        }

        public bool PreCondition(IReadOnlyList<int> supportedProperties)
        {
            return Conditions?.All(c => c.PreCondition(supportedProperties)) ?? true;
        }

        /// <summary>
        /// This, ToAutomationElementCondition and GetCopy require a non-null Conditions.
        /// </summary>
        public IDesktopElementCondition Upgrade(IDesktopConditionUpgrader upgrader)
        {
            return new AndDesktopElementCondition(Conditions.Select(c => c.Upgrade(upgrader)).ToArray());
        }

        public Condition ToAutomationElementCondition()
        {
            // UI Automation's AndCondition rejects fewer than two conditions, so this throws for
            // zero or one.
            return new AndCondition(Conditions.Select(c => c.ToAutomationElementCondition()).ToArray());
        }

        public IDesktopElementCondition GetCopy()
        {
            return Create(Conditions.Select(c => c.GetCopy()).ToArray());
        }
    }
}
