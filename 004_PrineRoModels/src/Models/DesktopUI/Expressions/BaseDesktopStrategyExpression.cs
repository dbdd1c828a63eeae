using PrineRo.Common.Abstractions;
using PrineRo.Common.Abstractions.DesktopUI;
using PrineRo.Common.Abstractions.DesktopUI.Runtime;
using System.Collections.Generic;
using PrineRo.Models.Models.DesktopUI.Runtime;
using Newtonsoft.Json;
using PrineRo.Models.Extensions;
using PrineRo.Models.Helpers.Desktop;

namespace PrineRo.Models.Models.DesktopUI.Expressions
{
    /// <summary>
    /// Base for every strategy expression. It holds the raw value and the automation property to
    /// test, and builds a runtime condition from them on demand.
    /// </summary>
    public abstract class BaseDesktopStrategyExpression<T> : IStrategyExpression
    {
        /// <summary>
        /// Each subclass fixes this at construction, so it is left out of the serialized form.
        /// </summary>
        [JsonIgnore]
        public AutomationTypeEnum AutomationType { get; }

        public T Value { get; set; }

        public int PropertyId { get; set; }

        public IStrategyExpression GetCopy()
        {
            // Copies go through the factory, keyed by property id and automation type, unless a
            // subclass overrides the internal copy step.
            return GetCopyInternal(this.Value);
        }

        public IDesktopElementCondition GetRuntimeCondition(IReadOnlyList<IDynamicFieldsModel> fields)
        {
           return GetRuntimeExpressionInternal(fields);
        }

        public virtual string GetPreviewValue()
        {
            return DesktopValueHelper.GetPreviewValue(this.Value);
        }

        protected virtual IDesktopElementCondition GetRuntimeExpressionInternal(IReadOnlyList<IDynamicFieldsModel> fields)
        {
            // By default the stored value is compared as it is, with no field substitution.
            return new DesktopElementCondition<T>(this.Value, this.PropertyId);
        }

        protected virtual IStrategyExpression GetCopyInternal(object value)
        {
            return DesktopStrategyExpressionFactory.Create(PropertyId, AutomationType, value);
        }

        protected BaseDesktopStrategyExpression(AutomationTypeEnum type)
        {
            this.AutomationType = type;
        }

        protected BaseDesktopStrategyExpression(int propertyId, AutomationTypeEnum type) : this(type)
        {
            PropertyId = propertyId;
        }

        protected BaseDesktopStrategyExpression(int propertyId, T value, AutomationTypeEnum type) : this(type)
        {
            this.Value = value;
            PropertyId = propertyId;
        }

        public object GetPresentValue()
        {
            return this.Value;
        }
    }
}
