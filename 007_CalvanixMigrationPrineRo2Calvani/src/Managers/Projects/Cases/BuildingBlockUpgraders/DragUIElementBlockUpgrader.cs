using Calvanix.Common.Constants;
using Calvanix.Models.Models.FlowProperties.BlockFlowProperties;
using Calvanix.Models.Models.FlowProperties.Keys;

using PrineRo.Entities;
using System;
using System.Collections.Generic;
using PrineRo.Entities.LValues;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Cases.BuildingBlockUpgraders
{
    /// <summary>
    /// Adds the drop-position setting that drag steps need in the target format.
    /// </summary>
    static class DragUIElementBlockUpgrader
    {
        /// <summary>
        /// Inserts a new parent property and moves the given property under it; the caller's list
        /// must be saved with both records.
        /// </summary>
        public static void Upgrade(FlowPropertyInfo flowProperty, List<FlowPropertyInfo> flowPropertyInfos)
        {
            // A fresh id links the new parent to the existing property as its child.
            Guid parentFlowPropertyId = Guid.NewGuid();

            var dropPositionProperty = new FlowPropertyInfo();
            dropPositionProperty.Id = parentFlowPropertyId;
            dropPositionProperty.Type = FlowPropertyEnum.DropDown_AdvancedSingleSelectFlowProperty;
            dropPositionProperty.Key = DictionaryContentBlockFlowPropertyKeys.DragUIElementDropPositionBlock.Key;
            dropPositionProperty.ParentBuildingBlockId = flowProperty.ParentBuildingBlockId;
            dropPositionProperty.LType = LValueEnum.Unknown;
            // Sort order 2 is fixed, so the new property's place among its siblings does not
            // depend on the list order.
            dropPositionProperty.SortOrder = 2;
            dropPositionProperty.IsExpanded = false;

            // Re-parenting happens after the id is created, so the child always points at the
            // record added below.
            flowProperty.ParentFlowPropertyId = parentFlowPropertyId;

            flowPropertyInfos.Add(dropPositionProperty);
        }
    }
}
