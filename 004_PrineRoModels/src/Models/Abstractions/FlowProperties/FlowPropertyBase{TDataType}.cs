using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;
using Newtonsoft.Json;
using System;

namespace PrineRo.Models.Models.Abstractions.FlowProperties
{
    /// <summary>
    /// Ties ValueType to TDataType so callers can read the signal type without knowing the generic
    /// argument.
    /// </summary>
    public abstract class FlowPropertyBase<TDataType> :
        FlowPropertyBase
        where TDataType : LSignal
    {
        #region Methods

        protected FlowPropertyBase()
            : base()
        { }

        protected FlowPropertyBase(IBuildingBlockM parentBuildingBlock,
            IFlowPropertyKeys key,
            Constants.FlowPropertyType propertyType,
            bool isMain = false)
            : base(parentBuildingBlock, key, propertyType, isMain)
        { }

        /// <summary>
        /// Computed from the generic argument, so it is kept out of JSON.
        /// </summary>
        [JsonIgnore]
        public override Type ValueType => typeof(TDataType);

        #endregion Methods
    }
}
