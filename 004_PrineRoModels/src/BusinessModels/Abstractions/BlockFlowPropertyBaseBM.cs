using System.Collections.Generic;
using System.Linq;
using PrineRo.Models.Constants;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.Abstractions.FlowProperties;

namespace PrineRo.Models.BusinessModels.Abstractions
{
    /// <inheritdoc cref="IBlockFlowPropertyBM" />
    public abstract class BlockFlowPropertyBaseBM<TProperty> : FlowPropertyBaseBM<TProperty>, IBlockFlowPropertyBM
        where TProperty : FlowPropertyBase
    {
        /// <summary> Initializes a new instance of the <see cref="BlockFlowPropertyBaseBM{TProperty}"/> class.</summary>
        /// <param name="source">The source.</param>
        protected BlockFlowPropertyBaseBM(TProperty source)
            : base(source)
        {
            // The child property list starts empty and is filled from outside through the public
            // list. Lookups return the first match in list order.
            this.FlowProperties = new List<IFlowPropertyBusinessModel>();
        }

        /// <summary> Gets the flow property by key.</summary>
        /// <param name="key">The key.</param>
        /// <returns> The flow property by key. </returns>
        public IFlowPropertyBusinessModel GetFlowPropertyByKey(IFlowPropertyKeys key)
        {
            // The cast always succeeds because the getter-only property is assigned a List in the
            // constructor. The key rule is the same as in the block base: equal key string and a
            // source of key.ModelType. Gives null when nothing matches.
            return (this.FlowProperties as List<IFlowPropertyBusinessModel>)?.FirstOrDefault(c => c.Key == key.Key && key.ModelType.IsInstanceOfType(c.Source));
        }

        /// <summary> Gets the flow property by key.</summary>
        /// <typeparam name="T">The type of the flow property.</typeparam>
        /// <param name="key">The key.</param>
        /// <returns> The flow property by key. </returns>
        public T GetFlowPropertyByKey<T>(IFlowPropertyKeys key)
            where T : FlowPropertyBaseBM
        {
            // The `as` cast gives null, not an exception, when the match is of another type.
            return this.GetFlowPropertyByKey(key) as T;
        }

        /// <summary> Gets the flow property.</summary>
        /// <typeparam name="T">The type of the flow property.</typeparam>
        /// <returns> The flow property. </returns>
        public T GetFlowProperty<T>()
            where T : FlowPropertyBaseBM
        {
            // Gives the first child of type T in list order, or null when there is none.
            return (this.FlowProperties as List<IFlowPropertyBusinessModel>)?.OfType<T>().FirstOrDefault();
        }

        /// <summary> Gets the flow properties. </summary>
        /// <value> The flow properties. </value>
        public List<IFlowPropertyBusinessModel> FlowProperties { get; }

        /// <summary>
        /// Gets a value indicating whether this instance has value from input.
        /// </summary>
        public override bool HasValueFromInput => this.FlowProperties.Any(c => c.HasValueFromInput);
    }
}
