using System.Collections.Generic;
using System.Linq;
using System.Windows.Automation;
using PrineRo.Common.Abstractions.DesktopUI.Runtime;
using PrineRo.Common.Extensions;

namespace PrineRo.Models.Models.DesktopUI.Runtime
{
    /// <summary>
    /// Matches an element whose property PropertyId holds the stored value. Subclasses convert the
    /// raw UI Automation value in TryConvert and may compare other than by equality.
    /// </summary>
    public class DesktopElementCondition<T> : IDesktopElementCondition
    {
        protected readonly T runtimeValue;

        public DesktopElementCondition(T runtimeValue, int propertyId)
        {
            this.runtimeValue = runtimeValue;
            PropertyId = propertyId;
        }

        public T Value => runtimeValue;

        public int PropertyId { get; }

        public bool IsSatisfies(IAutomationElement element)
        {
            return TryConvert(element.GetCachedOrCurrentPropertyValue(PropertyId), out var value)
                   && IsSatisfiesInternal(runtimeValue, value);
        }

        public bool PreCondition(IReadOnlyList<int> supportedProperties)
        {
            return supportedProperties.Contains(PropertyId);
        }

        /// <summary>
        /// runtime is the stored value, compared the one read from the element.
        /// </summary>
        protected virtual bool IsSatisfiesInternal(T runtime, T compared)
        {
            return EqualityComparer<T>.Default.Equals(runtime, compared);
        }

        protected virtual bool TryConvert(object value, out T result)
        {
            if (value is T converted)
            {
                result = converted;
                return true;
            }

            result = default(T);
            return false;
        }

        public virtual IDesktopElementCondition Upgrade(IDesktopConditionUpgrader upgrader)
        {
            return GetCopy();
        }

        public Condition ToAutomationElementCondition()
        {
            return new PropertyCondition(AutomationProperty.LookupById(PropertyId), runtimeValue);
        }

        public virtual IDesktopElementCondition GetCopy()
        {
            return new DesktopElementCondition<T>(runtimeValue, PropertyId);
        }
    }
}
