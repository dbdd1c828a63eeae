using System;
using System.Linq;
using PrineRo.Models.BusinessModels.Connectors;
using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions.FlowProperties;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.BusinessModels.Abstractions
{
    /// <summary> The flow property base class. </summary>
    /// <seealso cref="IFlowPropertyBusinessModel" />
    public abstract class FlowPropertyBaseBM : IFlowPropertyBusinessModel
    {
        /// <summary> Initializes a new instance of the <see cref="FlowPropertyBaseBM"/> class. </summary>
        /// <param name="source">The source.</param>
        public FlowPropertyBaseBM(FlowPropertyBase source)
        {
            // Source is kept so that key lookups can test the model type with IsInstanceOfType.
            this.Id = source.Id;
            this.Key = source.Key;
            this.Source = source;
            this.PropertyType = source.PropertyType;
            // RuntimeValue starts as the editor value, or a new empty signal when that is null, so
            // it is non-null after construction. The setter can still assign null, so readers
            // guard with ?. anyway.
            this.RuntimeValue = source.EditorValue ?? LSignal.Create();
        }

        /// <summary> Gets the identifier. </summary>
        /// <value> The identifier. </value>
        public Guid Id { get; }

        /// <summary> Gets the key. </summary>
        /// <value> The key. </value>
        public string Key { get; }

        /// <summary> Gets the source. </summary>
        /// <value> The source. </value>
        public FlowPropertyBase Source { get; }

        /// <summary> Gets the type of the property. </summary>
        /// <value> The type of the property. </value>
        public FlowPropertyType PropertyType { get; }

        /// <summary> Gets or sets the parent building block. </summary>
        /// <value> The parent building block. </value>
        public IBuildingBlockBusinessModel ParentBuildingBlock { get; set; }

        /// <summary> Gets or sets the input connector. </summary>
        /// <value> The input connector. </value>
        public IInputConnectorBM InputConnector { get; set; }

        /// <summary> Gets or sets the output connector. </summary>
        /// <value> The output connector. </value>
        public IOutputConnectorBM OutputConnector { get; set; }

        /// <summary> Gets or sets the runtime value. </summary>
        /// <value> The runtime value. </value>
        public virtual LSignal RuntimeValue { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance has value from input.
        /// </summary>
        public virtual bool HasValueFromInput => InputConnector?.ConnectedTo.Any() == true;
    }

    /// <summary> The flow property base class. </summary>
    /// <typeparam name="TProperty">The type of the property.</typeparam>
    /// <seealso cref="FlowPropertyBaseBM" />
    public abstract class FlowPropertyBaseBM<TProperty> : FlowPropertyBaseBM
        where TProperty : FlowPropertyBase
    {
        /// <summary> Initializes a new instance of the <see cref="FlowPropertyBaseBM{TProperty}"/> class. </summary>
        /// <param name="source">The source.</param>
        protected FlowPropertyBaseBM(TProperty source)
            : base(source)
        {
        }

        #region  Main

        /// <summary> Gets the source. </summary>
        /// <value> The source. </value>
        public new TProperty Source => base.Source as TProperty;

        #endregion
    }
}
