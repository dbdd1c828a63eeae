using System;
using System.Collections.Generic;
using PrineRo.Models.Constants;
using PrineRo.Models.Extensions;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.FlowProperties;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.FlowProperties.BlockFlowProperties {
    /// <summary>
    /// Time block with three layouts chosen by key: general, offset and result. Each layout is a
    /// time property followed by hour, minute, second and millisecond fields, in that order.
    /// </summary>
    public class TimeBlockFlowProperty : DataTypeFlowProperty<LTime>, IBlockFlowPropertyM, IExpandable {
        protected TimeBlockFlowProperty() {
            CanHaveValue = true;
        }

        /// <summary>
        /// Any key other than the three layouts throws NotSupportedException, so an unknown layout
        /// never produces a block.
        /// </summary>
        public TimeBlockFlowProperty(IBuildingBlockM parentBuildingBlock, TimeBlockFlowPropertyKeys key, bool isMain = false)
            : base(parentBuildingBlock, key, FlowPropertyType.Value, isMain) {
            // Runs after the base constructor. The builders read ParentBuildingBlock and IsMain,
            // which must already be set by then.
            FlowProperties = GetFlowPropertiesByKey(key);

            CanHaveValue = true;
        }

        public List<IFlowPropertyM> FlowProperties { get; set; }

        public bool IsExpanded { get; set; }

        protected override ConnectorDirectionEnum ConnectorDirection {
            get { return ConnectorDirectionEnum.None; }
        }

        private List<IFlowPropertyM> GetFlowPropertiesByKey(TimeBlockFlowPropertyKeys key) {
            List<IFlowPropertyM> flowProperties;
            if (key == TimeBlockFlowPropertyKeys.TimeBlock) {
                flowProperties = GetGeneralFlowProperties();
            } else if (key == TimeBlockFlowPropertyKeys.OffsetTimeBlock) {
                flowProperties = GetOffsetFlowProperties();
            } else if (key == TimeBlockFlowPropertyKeys.ResultTimeBlock) {
                flowProperties = GetResultFlowProperties();
            } else {
                throw new NotSupportedException("Not supported " + key.GetType().Name + "." + key.Key);
            }
            return flowProperties;
        }

        private List<IFlowPropertyM> GetGeneralFlowProperties() {
            List<IFlowPropertyM> result = new List<IFlowPropertyM>();

            // Only the general layout gives the time property both an input and an output
            // connector.
            var time = new TimeFlowProperty(ParentBuildingBlock, TimeFlowPropertyKeys.Time, false, IsMain);
            time.CreateInputConnector<LTime>();
            time.CreateOutputConnector<LTime>();
            // The number fields get a null default value and take this block's IsMain.
            result.AddFlowProperty(this,
                time,
                new NumberFlowProperty(ParentBuildingBlock, NumberFlowPropertyKeys.Hour, null, IsMain),
                new NumberFlowProperty(ParentBuildingBlock, NumberFlowPropertyKeys.Minute, null, IsMain),
                new NumberFlowProperty(ParentBuildingBlock, NumberFlowPropertyKeys.Second, null, IsMain),
                new NumberFlowProperty(ParentBuildingBlock, NumberFlowPropertyKeys.Millisecond, null, IsMain)
            );
            return result;
        }

        private List<IFlowPropertyM> GetOffsetFlowProperties() {
            List<IFlowPropertyM> result = new List<IFlowPropertyM>();

            // No connectors are created here for the offset time property.
            var time = new TimeFlowProperty(ParentBuildingBlock, TimeFlowPropertyKeys.OffsetTime, true, IsMain);
            result.AddFlowProperty(this,
                time,
                new NumberFlowProperty(ParentBuildingBlock, NumberFlowPropertyKeys.Hour, null, IsMain),
                new NumberFlowProperty(ParentBuildingBlock, NumberFlowPropertyKeys.Minute, null, IsMain),
                new NumberFlowProperty(ParentBuildingBlock, NumberFlowPropertyKeys.Second, null, IsMain),
                new NumberFlowProperty(ParentBuildingBlock, NumberFlowPropertyKeys.Millisecond, null, IsMain)
            );
            return result;
        }

        private List<IFlowPropertyM> GetResultFlowProperties() {
            List<IFlowPropertyM> result = new List<IFlowPropertyM>();

            // The result time is output-only, and its parts are NumberResultFlowProperty rather
            // than NumberFlowProperty.
            var resultTime = new TimeFlowProperty(ParentBuildingBlock, TimeFlowPropertyKeys.ResultTime, true, IsMain);
            resultTime.CreateOutputConnector<LTime>();
            result.AddFlowProperty(this,
                resultTime,
                new NumberResultFlowProperty(ParentBuildingBlock, NumberFlowPropertyKeys.Hour, IsMain),
                new NumberResultFlowProperty(ParentBuildingBlock, NumberFlowPropertyKeys.Minute, IsMain),
                new NumberResultFlowProperty(ParentBuildingBlock, NumberFlowPropertyKeys.Second, IsMain),
                new NumberResultFlowProperty(ParentBuildingBlock, NumberFlowPropertyKeys.Millisecond, IsMain)
            );

            return result;
        }
    }
}
