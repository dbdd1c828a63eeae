using System;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.Entities;
using Calvanix.Common.Constants;
using PrineRo.Models.Models.FlowProperties.Keys;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.DB.Manager.UnitsOfWork.Helpers
{
    internal static class AddSubflowFlowPropertyHelper
    {
        public static int GetFlowPropertySortOrder(
            IDBSession session,
            FlowPropertyInfo flowProperty,
            Guid subFlowId
        )
        {
            // Looks only at properties of this sub-flow; the argument flowProperty plays no part.
            var propsList = FlowPropertyUnitOfWork.GetProperties(session, new List<Guid> { subFlowId });
            if(propsList.Any())
            {
                // New property goes after the current last one, e.g. sort orders 0, 1, 4 give 5;
                // an empty sub-flow starts at 0.
                return propsList.Max(e => e.SortOrder) + 1;
            }

            return 0;
        }

        /// <summary>
        /// Places a new block on the sub-flow diagram for an outer property, adds its inner
        /// property and wires them with a connector. Types other than input, output, exception and
        /// variable throw ArgumentOutOfRangeException.
        /// </summary>
        public static (BuildingBlockInfo block, FlowPropertyInfo innerFlowProperty) CreateBlockForFlowProperty(
            IDBSession session,
            Guid flowchartId,
            FlowPropertyInfo outerProperty
        )
        {
            // The position is worked out before the block is inserted, so the new block is not
            // counted among the existing ones.
            var buildingBlockManager = DBContainer.GetManager<IBuildingBlockEntityManager>(session);

            // Get block position
            var (xPosition, yPosition) = GetBlockPosition(
                buildingBlockManager,
                session,
                flowchartId,
                outerProperty.Type
            );

            // Create building block
            var block = new BuildingBlockInfo
            {
                Title = outerProperty.Title,
                Width = 150,
                XPosition = xPosition,
                YPosition = yPosition,
                FlowchartId = flowchartId,
                Type = GetBlockType(outerProperty)
            };

            // block.Id is read here before the block is inserted, so the inner property's parent
            // link relies on the id already being set on the new object.
            var innerFlowProperty = GetInnerFlowProperty(block, outerProperty);

            DBContainer.GetManager<IBaseEntityManager<FlowPropertyInfo>>(session).Insert(innerFlowProperty);
            CreateConnector(session, outerProperty, innerFlowProperty);
            buildingBlockManager.Insert(block);

            return (block, innerFlowProperty);
        }

        private static FlowPropertyInfo GetInnerFlowProperty(
            BuildingBlockInfo block,
            FlowPropertyInfo outerProperty
        )
        {
            var (flowPropKey, title, templateType) = GetPropertyInfo(block, outerProperty);

            return new FlowPropertyInfo
            {
                Key = flowPropKey.Key,
                ParentBuildingBlockId = block.Id,
                Title = title,
                Type = templateType
            };
        }

        /// <summary>
        /// The inner property faces the other way from the outer one: an input parameter gets an
        /// output inside the block and vice versa; exception and variable get a header titled after
        /// the block.
        /// </summary>
        private static
            (SignalFlowPropertyKeys flowPropKey, string title, FlowPropertyEnum templateType)
            GetPropertyInfo(BuildingBlockInfo block, FlowPropertyInfo outerFlowProperty)
        {
            switch(outerFlowProperty.Type)
            {
                case FlowPropertyEnum.InputParameter:
                    return (
                        SignalFlowPropertyKeys.ModuleOutput,
                        "Value Input",
                        FlowPropertyEnum.OutputParameter
                    );
                case FlowPropertyEnum.OutputParameter:
                    return (
                        SignalFlowPropertyKeys.ModuleInput,
                        "Value Output",
                        FlowPropertyEnum.InputParameter
                    );
                case FlowPropertyEnum.ExceptionParameter:
                case FlowPropertyEnum.VariableDefinition:
                    return (
                        SignalFlowPropertyKeys.Header,
                        block.Title,
                        FlowPropertyEnum.SignalHeader
                    );
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private static void CreateConnector(
            IDBSession session,
            FlowPropertyInfo flowProperty,
            FlowPropertyInfo headerFlowProperty
        )
        {
            var connector = new ConnectedPropertyInfo();
            // Exception and input data flows from the block's inner property into the outer one;
            // output and variable flow the other way.
            if(flowProperty.Type == FlowPropertyEnum.ExceptionParameter
                || flowProperty.Type == FlowPropertyEnum.InputParameter)
            {
                connector.InputFlowPropertyId = headerFlowProperty.Id;
                connector.OutputFlowPropertyId = flowProperty.Id;
            }
            else
            {
                connector.InputFlowPropertyId = flowProperty.Id;
                connector.OutputFlowPropertyId = headerFlowProperty.Id;
            }

            DBContainer.GetManager<IBaseEntityManager<ConnectedPropertyInfo>>(session).Insert(connector);
        }

        private static BuildingBlockEnum GetBlockType(FlowPropertyInfo flowProperty)
        {
            switch(flowProperty.Type)
            {
                case FlowPropertyEnum.ExceptionParameter:
                    return BuildingBlockEnum.Exception;
                case FlowPropertyEnum.InputParameter:
                    return BuildingBlockEnum.Input;
                case FlowPropertyEnum.OutputParameter:
                    return BuildingBlockEnum.Output;
                case FlowPropertyEnum.VariableDefinition:
                    return BuildingBlockEnum.Variable;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private static (double xPosition, double yPosition) GetBlockPosition(
            IBuildingBlockEntityManager buildingBlockManager,
            IDBSession session,
            Guid flowchartId,
            FlowPropertyEnum propertyTemplateType
        )
        {
            var blocks = buildingBlockManager.GetByFlowchartId(new List<Guid> { flowchartId });

            // An empty diagram gets the block at its centre.
            if(!blocks.Any())
            {
                return GetFlowchartCentre(session, flowchartId);
            }
            
            // Input and exception blocks stack on the left side; output and variable blocks stack
            // on the right.
            switch(propertyTemplateType)
            {
                case FlowPropertyEnum.ExceptionParameter:
                case FlowPropertyEnum.InputParameter:
                    return GetInputBlockPosition(blocks);
                case FlowPropertyEnum.OutputParameter:
                case FlowPropertyEnum.VariableDefinition:
                    return GetOutputBlockPosition(blocks);
                default:
                    return GetFlowchartCentre(session, flowchartId);
            }
        }

        private static (double xPosition, double yPosition) GetInputBlockPosition(List<BuildingBlockInfo> blocks)
        {
            var exceptionOrInput = GetNearestBlock(
                blocks,
                BuildingBlockEnum.Exception,
                BuildingBlockEnum.Input
            );

            // Stacks 150 below the lowest matching block, e.g. one at (300, 400) gives (300, 550).
            if(exceptionOrInput != null)
            {
                return (exceptionOrInput.XPosition, exceptionOrInput.YPosition + 150);
            }

            // First input goes 200 left of the leftmost block but never nearer the edge than x =
            // 50, e.g. leftmost 120 gives 50; it aligns with the topmost block.
            var xPosition = Math.Max(blocks.Select(e => e.XPosition).Min() - 200, 50);
            var yPosition = blocks.Select(e => e.YPosition).Min();

            return (xPosition, yPosition);
        }

        private static (double xPosition, double yPosition) GetOutputBlockPosition(List<BuildingBlockInfo> blocks)
        {
            var outputOrVariable = GetNearestBlock(
                blocks,
                BuildingBlockEnum.Output,
                BuildingBlockEnum.Variable
            );

            if(outputOrVariable != null)
            {
                return (outputOrVariable.XPosition, outputOrVariable.YPosition + 150);
            }

            // First output goes 50 right of the rightmost block edge, e.g. a block at 400 of width
            // 150 gives 600.
            var xPosition = blocks.Select(e => e.XPosition + e.Width).Max() + 50;
            var yPosition = blocks.Select(e => e.YPosition).Min();

            return (xPosition, yPosition);
        }

        private static BuildingBlockInfo GetNearestBlock(
            List<BuildingBlockInfo> blocks,
            params BuildingBlockEnum[] blockTypes
        )
        {
            // Nearest means the lowest on the diagram (largest Y), so new blocks extend the column
            // downwards.
            return blocks.Where(e => blockTypes.Contains(e.Type)).OrderByDescending(e => e.YPosition)
                .FirstOrDefault();
        }

        private static (double xPosition, double yPosition) GetFlowchartCentre(
            IDBSession session,
            Guid flowchartId
        )
        {
            var flowChart = DBContainer.GetManager<IFlowchartEntityManager>(session).Get(flowchartId);
            // Integer or double halves depend on the flowchart's field types; a 1000 by 800 chart
            // gives (500, 400).
            return (flowChart.Width / 2, flowChart.Hight / 2);
        }
    }
}
