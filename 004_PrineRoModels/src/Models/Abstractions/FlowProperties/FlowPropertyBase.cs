using PrineRo.Common.Helpers;
using PrineRo.Models.Models.Cases;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;
using Newtonsoft.Json;
using System;
using System.ComponentModel;

namespace PrineRo.Models.Models.Abstractions.FlowProperties
{
    /// <summary>
    /// Base of a building block's property. It holds the key, kind, optional input and output
    /// connectors, and the editor and default values.
    /// </summary>
    public abstract class FlowPropertyBase :
        ModelBase,
        IFlowPropertyM
    {
        #region Methods

        protected FlowPropertyBase()
        { }

        /// <summary>
        /// key must not be null; only its Key string is kept.
        /// </summary>
        protected FlowPropertyBase(IBuildingBlockM parentBuildingBlock,
            IFlowPropertyKeys key,
            Constants.FlowPropertyType propertyType,
            bool isMain = false)
        {
            ParentBuildingBlock = parentBuildingBlock;
            Key = key.Key;
            PropertyType = propertyType;
            IsMain = isMain;
        }

        #endregion Methods

        #region Properties

        [DefaultValue(false)]
        public bool IsMain { get; set; }
        [DefaultValue(Constants.FlowPropertyType.Value)]
        public Constants.FlowPropertyType PropertyType { get; set; }
        public string Key { get; set; } = string.Empty;
        public IBuildingBlockM ParentBuildingBlock { get; set; }
        [DefaultValue(null)]
        public IFlowPropertyM ParentFlowProperty { get; set; }

        [DefaultValue(null)]
        public ConnectorM InputConnector { get; set; }
        [DefaultValue(null)]
        public ConnectorM OutputConnector { get; set; }

        /// <summary>
        /// Derived from whether a connector exists, so it is not stored.
        /// </summary>
        [JsonIgnore]
        public bool HasInputConnector => InputConnector != null;
        [JsonIgnore]
        public bool HasOutputConnector => OutputConnector != null;

        [DefaultValue(true)]
        public bool CanHaveValue { get; set; }
        [DefaultValue(null)]
        public LSignal EditorValue { get; set; }
        [DefaultValue(null)]
        public LSignal DefaultValue { get; set; }

        /// <summary>
        /// A nested property prefixes its parent's resource key, and a top-level one uses the
        /// block's class name. For example, block class ClickBlock with key "Target" gives
        /// "ClickBlock.Target", and a child keyed "X" gives "ClickBlock.Target.X".
        /// ParentBuildingBlock must be set when there is no parent property.
        /// </summary>
        [JsonIgnore]
        public string ResourceKey => 
            $"{ParentFlowProperty?.ResourceKey ?? ParentBuildingBlock.GetType().Name}.{Key}";
        [JsonIgnore]
        public virtual Type ValueType => typeof(LSignal);

        /// <summary>
        /// Both creates input then output. None and unknown values create nothing. Existing
        /// connectors of the chosen direction are replaced.
        /// </summary>
        public void CreateConnector<T>(Constants.ConnectorDirectionEnum direction)
            where T : LSignal
        {
            switch (direction)
            {
                case Constants.ConnectorDirectionEnum.Input:
                    this.CreateInputConnector<T>();
                    break;
                case Constants.ConnectorDirectionEnum.Output:
                    this.CreateOutputConnector<T>();
                    break;
                case Constants.ConnectorDirectionEnum.Both:
                    this.CreateInputConnector<T>();
                    this.CreateOutputConnector<T>();
                    break;
                case Constants.ConnectorDirectionEnum.None:
                default:
                    return;
            }
        }

        public IFlowPropertyM CreateInputConnector<T>()
            where T : LSignal
        {
            return this.CreateInputConnector(typeof(T));
        }

        public IFlowPropertyM CreateOutputConnector<T>()
            where T : LSignal
        {
            return this.CreateOutputConnector(typeof(T));
        }

        /// <summary>
        /// A type not derived from LSignal, or null, throws ArgumentException. On success, any
        /// previous InputConnector is replaced and this property is returned for chaining.
        /// </summary>
        public IFlowPropertyM CreateInputConnector(Type valueType)
        {
            if (!typeof(LSignal).IsAssignableFrom(valueType))
            {
                throw new ArgumentException(
                    $"InputConnector value type ({valueType}) must be inherited from LSignal.");
            }
            this.InputConnector = new ConnectorM(this)
            {
                Direction = Constants.ConnectorDirectionEnum.Input
            };

            return this;
        }

        /// <summary>
        /// Same rule as the input side: a non-LSignal type or null throws. On success, any previous
        /// OutputConnector is replaced.
        /// </summary>
        public IFlowPropertyM CreateOutputConnector(Type valueType)
        {
            if (!typeof(LSignal).IsAssignableFrom(valueType))
            {
                throw new ArgumentException(
                    $"OutputConnector value type ({valueType}) must be inherited from LSignal.");
            }
            this.OutputConnector = new ConnectorM(this)
            {
                Direction = Constants.ConnectorDirectionEnum.Output
            };

            return this;
        }

        #endregion Properties
    }
}
