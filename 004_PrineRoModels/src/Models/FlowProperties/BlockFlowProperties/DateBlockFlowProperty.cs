using System;
using PrineRo.Models.Constants;
using PrineRo.Models.Extensions;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.FlowProperties;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PrineRo.Models.Models.FlowProperties.BlockFlowProperties
{
    /// <summary>
    /// Expandable date setting whose children depend on the key: a plain date, an offset or a
    /// result date. Each is followed by Year, Month and Day parts.
    /// </summary>
    public class DateBlockFlowProperty : DataTypeFlowProperty<LDate>, IBlockFlowPropertyM, IExpandable
    {
        protected DateBlockFlowProperty()
        {
            CanHaveValue = true;
        }

        public DateBlockFlowProperty(IBuildingBlockM parentBuildingBlock, DateBlockFlowPropertyKeys key, bool isMain = false)
            : base(parentBuildingBlock, key, FlowPropertyType.Value, isMain)
        {
            // Runs after the base constructor, because the builders below read ParentBuildingBlock
            // and IsMain.
            FlowProperties = GetFlowPropertiesByKey(key);

            CanHaveValue = true;
        }

        public List<IFlowPropertyM> FlowProperties { get; set; }

        public bool IsExpanded { get; set; }

        protected override ConnectorDirectionEnum ConnectorDirection => ConnectorDirectionEnum.None;

        /// <summary>
        /// Keys are compared by reference, so only the shared key instances match. Any other key
        /// throws NotSupportedException, even one with the same Key text.
        /// </summary>
        private List<IFlowPropertyM> GetFlowPropertiesByKey(DateBlockFlowPropertyKeys key)
        {
            List<IFlowPropertyM> result;
            // The three branches are exclusive. Adding a new date key needs a new branch here, or
            // construction throws.
            if (ReferenceEquals(key, DateBlockFlowPropertyKeys.DateBlock))
            {
                result = GetGeneralFlowProperties();
            }
            else if (ReferenceEquals(key, DateBlockFlowPropertyKeys.OffsetDateBlock))
            {
                result = GetOffsetFlowProperties();
            }
            else if(ReferenceEquals(key, DateBlockFlowPropertyKeys.ResultDateBlock))
            {
                result = GetResultFlowProperties();
            }
            else
            {
                throw new NotSupportedException($"Not supported {key.GetType().Name}.{key.Key}");
            }
            return result;
        }

        private List<IFlowPropertyM> GetGeneralFlowProperties()
        {
            List<IFlowPropertyM> result = new List<IFlowPropertyM>();
            // The general date can both receive and send a date, so it gets an input connector and
            // an output connector.
            DateFlowProperty dateFlowProperty = new DateFlowProperty(ParentBuildingBlock, DateFlowPropertyKeys.Date, false, IsMain);
            dateFlowProperty.CreateInputConnector<LDate>();
            dateFlowProperty.CreateOutputConnector<LDate>();
            // The date comes first, then Year, Month and Day. The parts start with no value.
            result.AddFlowProperty(this,
                                    dateFlowProperty,
                                    new NumberFlowProperty(ParentBuildingBlock, NumberFlowPropertyKeys.Year, (LNumber)null, IsMain),
                                    new NumberFlowProperty(ParentBuildingBlock, NumberFlowPropertyKeys.Month, (LNumber)null, IsMain),
                                    new NumberFlowProperty(ParentBuildingBlock, NumberFlowPropertyKeys.Day, (LNumber)null, IsMain));
            return result;
        }

        /// <summary>
        /// The offset date gets no connectors here. Its parts are editable numbers that start with
        /// no value.
        /// </summary>
        private List<IFlowPropertyM> GetOffsetFlowProperties()
        {
            List<IFlowPropertyM> result = new List<IFlowPropertyM>();
            result.AddFlowProperty(this,
                         new DateFlowProperty(ParentBuildingBlock, DateFlowPropertyKeys.OffsetDate, true, IsMain),
                         new NumberFlowProperty(ParentBuildingBlock, NumberFlowPropertyKeys.Year, (LNumber)null, IsMain),
                         new NumberFlowProperty(ParentBuildingBlock, NumberFlowPropertyKeys.Month, (LNumber)null, IsMain),
                         new NumberFlowProperty(ParentBuildingBlock, NumberFlowPropertyKeys.Day, (LNumber)null, IsMain));
            return result;
        }

        private List<IFlowPropertyM> GetResultFlowProperties()
        {

            List<IFlowPropertyM> result = new List<IFlowPropertyM>();
            // The result date only sends its value, so it gets an output connector and no input.
            DateFlowProperty dateFlowProperty = new DateFlowProperty(ParentBuildingBlock, DateFlowPropertyKeys.ResultDate, true, IsMain);
            dateFlowProperty.CreateOutputConnector<LDate>();
            // The parts are result properties, not editable numbers.
            result.AddFlowProperty(this,
                         dateFlowProperty,
                         new NumberResultFlowProperty(ParentBuildingBlock, NumberFlowPropertyKeys.Year, IsMain),
                         new NumberResultFlowProperty(ParentBuildingBlock, NumberFlowPropertyKeys.Month, IsMain),
                         new NumberResultFlowProperty(ParentBuildingBlock, NumberFlowPropertyKeys.Day, IsMain));

            return result;
        }
    }
}
