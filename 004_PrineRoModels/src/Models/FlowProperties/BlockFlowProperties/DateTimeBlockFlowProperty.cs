using System;
using System.Collections.Generic;
using System.ComponentModel;
using PrineRo.Models.Constants;
using PrineRo.Models.Extensions;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.FlowProperties;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.FlowProperties.BlockFlowProperties {
    /// <summary>
    /// Date-and-time block whose three layouts each hold a date-time property, a date block and a
    /// time block of the matching variant. For example, the offset key yields OffsetDateTime,
    /// OffsetDateBlock and OffsetTimeBlock.
    /// </summary>
    public class DateTimeBlockFlowProperty : DataTypeFlowProperty<LDateTime>, IBlockFlowPropertyM, IExpandable {
        private DateTimeBlockFlowProperty() {
            CanHaveValue = true;
        }

        public DateTimeBlockFlowProperty(IBuildingBlockM parentBuildingBlock, DateTimeBlockFlowPropertyKeys key, bool isMain = false)
            : base(parentBuildingBlock, key, FlowPropertyType.Value, isMain) {
            // Nested blocks build their own children. The general layout has three direct entries,
            // and its time block adds five more.
            FlowProperties = GetFlowPropertiesByKey(key);

            CanHaveValue = true;
        }

        public List<IFlowPropertyM> FlowProperties { get; set; }

        [DefaultValue(false)]
        public bool IsExpanded { get; set; }

        protected override ConnectorDirectionEnum ConnectorDirection {
            get { return ConnectorDirectionEnum.None; }
        }

        private List<IFlowPropertyM> GetFlowPropertiesByKey(DateTimeBlockFlowPropertyKeys key) {
            // Every branch either assigns or throws, so this null is never returned.
            List<IFlowPropertyM> flowProperties = null;
            if (key == DateTimeBlockFlowPropertyKeys.DateTimeBlock) {
                flowProperties = GetGeneralFlowProperties();
            } else if (key == DateTimeBlockFlowPropertyKeys.OffsetDateTimeBlock) {
                flowProperties = GetOffsetFlowProperties();
            } else if (key == DateTimeBlockFlowPropertyKeys.ResultDateTimeBlock) {
                flowProperties = GetResultFlowProperties();
            } else {
                throw new NotSupportedException("Not supported " + key.GetType().Name + "." + key.Key);
            }
            return flowProperties;
        }

        private List<IFlowPropertyM> GetGeneralFlowProperties() {
            List<IFlowPropertyM> result = new List<IFlowPropertyM>();

            // ParentFlowProperty is set before AddFlowProperty is called, unlike the time property
            // in TimeBlockFlowProperty.
            DateTimeFlowProperty dateTimeProperty = new DateTimeFlowProperty(ParentBuildingBlock, DateTimeFlowPropertyKeys.DateTime, false, IsMain) { ParentFlowProperty = this };
            // As in the time block, only the general layout connects both ways. The offset layout
            // gets no connectors and the result layout is output-only.
            dateTimeProperty.CreateInputConnector<LDateTime>();
            dateTimeProperty.CreateOutputConnector<LDateTime>();
            result.AddFlowProperty(this,
                dateTimeProperty,
                new DateBlockFlowProperty(ParentBuildingBlock, DateBlockFlowPropertyKeys.DateBlock, IsMain),
                new TimeBlockFlowProperty(ParentBuildingBlock, TimeBlockFlowPropertyKeys.TimeBlock, IsMain)
            );
            return result;
        }

        private List<IFlowPropertyM> GetOffsetFlowProperties() {
            List<IFlowPropertyM> result = new List<IFlowPropertyM>();

            DateTimeFlowProperty dateTimeProperty = new DateTimeFlowProperty(ParentBuildingBlock, DateTimeFlowPropertyKeys.OffsetDateTime, true, IsMain) { ParentFlowProperty = this };
            result.AddFlowProperty(this,
                dateTimeProperty,
                new DateBlockFlowProperty(ParentBuildingBlock, DateBlockFlowPropertyKeys.OffsetDateBlock, IsMain),
                new TimeBlockFlowProperty(ParentBuildingBlock, TimeBlockFlowPropertyKeys.OffsetTimeBlock, IsMain)
            );
            return result;
        }

        private List<IFlowPropertyM> GetResultFlowProperties() {
            List<IFlowPropertyM> result = new List<IFlowPropertyM>();

            DateTimeFlowProperty dateTimeProperty = new DateTimeFlowProperty(ParentBuildingBlock, DateTimeFlowPropertyKeys.ResultDateTime, true, IsMain) { ParentFlowProperty = this };
            dateTimeProperty.CreateOutputConnector<LDateTime>();
            result.AddFlowProperty(this,
                dateTimeProperty,
                new DateBlockFlowProperty(ParentBuildingBlock, DateBlockFlowPropertyKeys.ResultDateBlock, IsMain),
                new TimeBlockFlowProperty(ParentBuildingBlock, TimeBlockFlowPropertyKeys.ResultTimeBlock, IsMain)
            );
            return result;
        }
    }
}
