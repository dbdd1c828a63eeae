using System;
using System.Linq;
using System.Windows;
using PrineRo.Models.Extensions;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.Assets;
using PrineRo.Models.Models.BuildingBlocks.Module;
using PrineRo.Models.Models.FlowProperties;
using PrineRo.Models.Versioning;
using Newtonsoft.Json;

namespace PrineRo.Models.Models.Cases
{
	/// <summary>
	/// Holds a flowchart's blocks and view state. Custom blocks stored here are placeholders until
	/// LoadCustomBuildingBlocks swaps each one for a re-identified copy of its template.
	/// </summary>
	public class FlowchartM : AssetM
	{
		private string version;

		public FlowchartM()
		{
			ZoomFactor = 100;
			BuildingBlockMs = new System.Collections.Generic.List<IBuildingBlockM>();
			// Deserialization runs this constructor first, so a stored flowchart without a Version
			// field reports the current version string.
			version = PrineRo.Models.Versioning.FlowchartVersion.CurrentString;
		}

        public string Version
        {
            get => version;
            set => version = value;
        }

        public System.Collections.Generic.List<IBuildingBlockM> BuildingBlockMs { get; set; }
        public double ZoomFactor { get; set; }
        public Point Position { get; set; }
        public Point Size { get; set; }

        /// <summary>
        /// Works on this flowchart's own block list, which is changed in place.
        /// </summary>
        public bool LoadCustomBuildingBlocks(System.Collections.Generic.List<CustomBuildingBlockM> customBlocks, Guid? parentBlockId = null, bool restoreInnerFlowCharts = true) => LoadCustomBuildingBlocks(this.BuildingBlockMs, customBlocks, parentBlockId, restoreInnerFlowCharts);

        /// <summary>
        /// Compares template IDs between Custom Building Blocks and <paramref name="customBlocks"/>.
        /// If the template exists, the respective original in the parameter <paramref name="customBlocks"/>
        /// is copied to the current flowchart.
        /// </summary>
        /// <param name="blocks">Blocks that the original will be placed.</param>
        /// <param name="customBlocks">Placeholders to fill.</param>
        /// <returns>True when every Custom Building Block is found in the parameter and can be deep-copied.</returns>
        public static bool LoadCustomBuildingBlocks(System.Collections.Generic.List<IBuildingBlockM> blocks, System.Collections.Generic.List<CustomBuildingBlockM> customBlocks, Guid? parentBlockId = null, bool restoreInnerFlowCharts = true)
        {
            var result = true;
            // Iterate over a snapshot, because placeholders are removed from or replaced in blocks
            // during the loop.
            foreach (var customBlock in blocks.OfType<CustomBuildingBlockM>().ToList())
            {
                var copy = customBlocks.FirstOrDefault(c => c.Id == customBlock.TemplateId);
                if (copy == null)
                {
                    // A placeholder whose template is missing is dropped together with its links.
                    // The whole load then reports false, but the loop goes on with the rest.
                    RemoveBuildingBlock(blocks, customBlock);
                    result = false;
                    continue;
                }

                copy = copy.DeepAssetCopy();
                // Every nested level gets the outermost placeholder's id, so all blocks unfolded
                // from one top-level instance share that ParentBlockId.
                var parentId = parentBlockId ?? customBlock.Id;
                if (restoreInnerFlowCharts)
                    result &= copy.Flowchart.LoadCustomBuildingBlocks(customBlocks, parentId);
                LoadCustomBuildingBlock(blocks, customBlock, copy, parentId);
            }
            
            var groups = blocks.OfType<GroupBuildingBlockM>().ToList();
            if (restoreInnerFlowCharts)
                groups.ForEach(c => result &= c.Flowchart.LoadCustomBuildingBlocks(customBlocks));
            
            return result;
        }

        /// <summary>
        /// Removes one block after unlinking its connected connectors from every block in the same
        /// list, the removed block included. Blocks inside nested flowcharts are not visited.
        /// </summary>
        private static void RemoveBuildingBlock(System.Collections.Generic.List<IBuildingBlockM> allBlocks, IBuildingBlockM deleteBlock)
        {
            var flowProperties = deleteBlock.FlowProperties.GetAllProperties();
            var inputConnectors = flowProperties
                .Where(x => x.HasInputConnector && x.InputConnector.IsConnected)
                .Select(x => x.InputConnector)
                .ToList();
            var outputConnectors = flowProperties
                .Where(x => x.HasOutputConnector && x.OutputConnector.IsConnected)
                .Select(x => x.OutputConnector)
                .ToList();
            foreach (var conn in inputConnectors.Union(outputConnectors))
            {
                foreach (var block in allBlocks)
                    block.FlowProperties.DisconnectAllProperties(conn); 
            }
            allBlocks.Remove(deleteBlock);
        }

        /// <summary>
        /// Gives a block fresh ids and records its old-to-new connector keys in the shared maps.
        /// Module blocks also get every nested block renumbered, and those nested links are then
        /// rewired with the same maps.
        /// </summary>
        private static void UpdateBlockId(IBuildingBlockM block, System.Collections.Generic.Dictionary<Tuple<Guid, Guid>, Tuple<Guid, Guid>> inputConnectors, System.Collections.Generic.Dictionary<Tuple<Guid, Guid>, Tuple<Guid, Guid>> outputConnectors, Guid? parentBlockId = null)
        {
            var newBlockId = Guid.NewGuid();
            UpdateFlowPropertyId(newBlockId, inputConnectors, outputConnectors, block.FlowProperties);
            block.Id = newBlockId;
            block.ParentBlockId = parentBlockId;
            if (!(block is ModuleBuildingBlockM moduleBlock)) return;
            
            var flowchart = moduleBlock.Flowchart;
            if (flowchart == null) return;
            foreach (var item in flowchart.BuildingBlockMs)
                UpdateBlockId(item, inputConnectors, outputConnectors, parentBlockId);

            RestoreConnections(inputConnectors, outputConnectors, flowchart.BuildingBlockMs);
        }

        /// <summary>
        /// Updates ids of flow property and input/output connectors. Match is added to the dictionary (Guid oldId, Guid newId).
        /// </summary>
        /// <param name="newBlockId">Block Id that the flow properties will belong.</param>
        /// <param name="inputConnectors">Map previous connectors ids to the new ones.</param>
        /// <param name="outputConnectors">Map previous connectors ids to the new ones.</param>
        /// <param name="flowProperties">Flow Properties to update ids.</param>
        private static void UpdateFlowPropertyId(Guid newBlockId, System.Collections.Generic.Dictionary<Tuple<Guid, Guid>, Tuple<Guid, Guid>> inputConnectors, System.Collections.Generic.Dictionary<Tuple<Guid, Guid>, Tuple<Guid, Guid>> outputConnectors, System.Collections.Generic.IEnumerable<IFlowPropertyM> flowProperties)
        {
            foreach (var property in flowProperties)
            {
                // Nested block properties are renumbered first, under the same outer block id.
                if (property is IBlockFlowPropertyM blockFlowProperty)
                {
                    UpdateFlowPropertyId(newBlockId, inputConnectors, outputConnectors, blockFlowProperty.FlowProperties);
                }
                
                property.Id = Guid.NewGuid();

                // Module input and output connectors on a custom block keep their connector ids,
                // so only the block part of their mapped value changes.
                var isCustomBlock = property.ParentBuildingBlock is CustomBuildingBlockM;
                RemapConnectors(
                    newBlockId,
                    inputConnectors,
                    outputConnectors,
                    property,
                    isCustomBlock && property is ModuleInputFlowProperty,
                    isCustomBlock && property is ModuleOutputFlowProperty
                );
            }
        }

        /// <summary>
        /// Records each connector under its old Key, mapped to (newBlockId, connector id).
        /// RestoreConnections later matches other connectors' ConnectedIds against these old keys.
        /// </summary>
        private static void RemapConnectors(Guid newBlockId, System.Collections.Generic.Dictionary<Tuple<Guid, Guid>, Tuple<Guid, Guid>> inputConnectors, System.Collections.Generic.Dictionary<Tuple<Guid, Guid>, Tuple<Guid, Guid>> outputConnectors, IFlowPropertyM property, bool keepIdForInput = false, bool keepIdForOutput = false)
        {
            if (property.InputConnector != null)
            {
                var id = keepIdForInput ? property.InputConnector.Id : Guid.NewGuid();
                // Add throws ArgumentException when a Key was already recorded, so each connector
                // may be visited only once per map.
                inputConnectors.Add(property.InputConnector.Key, new Tuple<Guid, Guid>(newBlockId, id));
                property.InputConnector.Id = id;
            }
            if (property.OutputConnector != null)
            {
                var id = keepIdForOutput ? property.OutputConnector.Id : Guid.NewGuid();
                outputConnectors.Add(property.OutputConnector.Key, new Tuple<Guid, Guid>(newBlockId, id));
                property.OutputConnector.Id = id;
            }
        }

        /// <summary>
        /// Rewrites links whose targets were renumbered. An input's links are looked up among the
        /// remapped outputs, and the other way round. A connector with no matching link keeps its
        /// links unchanged.
        /// </summary>
        private static void RestoreConnections(System.Collections.Generic.Dictionary<Tuple<Guid, Guid>, Tuple<Guid, Guid>> inputConnectors, System.Collections.Generic.Dictionary<Tuple<Guid, Guid>, Tuple<Guid, Guid>> outputConnectors, System.Collections.Generic.List<IBuildingBlockM> blocks)
        {
            foreach (var block in blocks)
            {
                foreach (var property in block.FlowProperties.GetAllProperties())
                {
                    if (property.InputConnector != null && property.InputConnector.ConnectedIds.Any())
                    {
                        var replacements = outputConnectors
                            .Where(x => property.InputConnector.ConnectedIds.Contains(x.Key))
                            .Select(x => x.Value)
                            .ToList();
                        if (replacements.Any())
                        {
                            property.InputConnector.ReplaceConnectedIds(replacements);
                        }
                    }

                    if (property.OutputConnector != null && property.OutputConnector.ConnectedIds.Any())
                    {
                        var replacements = inputConnectors
                            .Where(x => property.OutputConnector.ConnectedIds.Contains(x.Key))
                            .Select(x => x.Value)
                            .ToList();
                        if (replacements.Any())
                        {
                            property.OutputConnector.ReplaceConnectedIds(replacements);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Flattens the block tree. All blocks of a level come first, then those inside each module
        /// in turn; for example, [A, M{B, C}, D] gives [A, M, D, B, C].
        /// </summary>
        public System.Collections.Generic.List<IBuildingBlockM> GetBlocks() => GetBlocks(this);
        
        private static System.Collections.Generic.List<IBuildingBlockM> GetBlocks(FlowchartM flowchart)
        {
            if (flowchart != null)
                return GetBlocks(flowchart.BuildingBlockMs);

            return new System.Collections.Generic.List<IBuildingBlockM>();
        }

        private static System.Collections.Generic.List<IBuildingBlockM> GetBlocks(System.Collections.Generic.List<IBuildingBlockM> blocks)
        {
            // A null list or flowchart yields an empty list, never null.
            if (blocks == null)
                return new System.Collections.Generic.List<IBuildingBlockM>();

            var result = new System.Collections.Generic.List<IBuildingBlockM>(blocks);
            foreach (var block in blocks)
            {
                if (block is ModuleBuildingBlockM moduleBlock && moduleBlock.Flowchart is FlowchartM flowchart)
                    result.AddRange(GetBlocks(flowchart));
            }

            return result;
        }

        /// <summary>
        /// Turns a template copy into the placed instance. It remaps the template's connectors
        /// under the instance id and takes over the instance's identity, layout, header title and
        /// outside links. The copy then goes into the instance's slot.
        /// </summary>
        private static CustomBuildingBlockM LoadCustomBuildingBlock(System.Collections.Generic.List<IBuildingBlockM> allBlocks, CustomBuildingBlockM instance, CustomBuildingBlockM template, Guid? parentBlockId = null)
        {
            var inputConnectors = new System.Collections.Generic.Dictionary<Tuple<Guid, Guid>, Tuple<Guid, Guid>>();
            var outputConnectors = new System.Collections.Generic.Dictionary<Tuple<Guid, Guid>, Tuple<Guid, Guid>>();
            foreach (var property in template.FlowProperties)
                RemapConnectors(instance.Id, inputConnectors, outputConnectors, property, property is ModuleInputFlowProperty, property is ModuleOutputFlowProperty);

            // Maintain properties from current instance (such as position)
            template.Id = instance.Id;
            template.TemplateId = instance.TemplateId;
            template.Title = instance.Title;
            template.Position = instance.Position;
            template.Width = instance.Width;
            template.Height = instance.Height;

            var flowchartBlocks = template.Flowchart.BuildingBlockMs.ToList();
            foreach (var block in flowchartBlocks)
            {
                UpdateBlockId(block, inputConnectors, outputConnectors, parentBlockId);
            }

            // The template joins only this local list. That way RestoreConnections also rewires
            // its own connectors against the renumbered inner blocks, without adding it to its own
            // flowchart.
            flowchartBlocks.Add(template);
            RestoreConnections(inputConnectors, outputConnectors, flowchartBlocks.ToList());

            var instanceHeader = instance.FlowProperties.OfType<HeaderFlowProperty>().FirstOrDefault();
            var templateHeader = template.FlowProperties.OfType<HeaderFlowProperty>().FirstOrDefault();
            if (instanceHeader != null && templateHeader != null)
            {
                templateHeader.Title = instanceHeader.Title;
            }

            var instanceProperties = instance.FlowProperties.OfType<ModuleInputFlowProperty>().ToList();
            var templateProperties = template.FlowProperties.OfType<ModuleInputFlowProperty>().ToList();
            foreach (var instanceProperty in instanceProperties)
            {
                // Ports are matched by TemplateId. Links of instance ports that have no
                // counterpart in the template are not carried over.
                var templateProperty = templateProperties.FirstOrDefault(x => x.TemplateId == instanceProperty.TemplateId);
                if (templateProperty != null)
                {
                    // The placed port takes over the links the instance had to the surrounding
                    // flowchart.
                    templateProperty.InputConnector.ReplaceConnectedIds(instanceProperty.InputConnector.ConnectedIds);
                    // Keeps the instance's port id unless it equals the template's; then a new one
                    // is drawn, so the placed port never keeps the template port's id.
                    templateProperty.Id = instanceProperty.Id == templateProperty.Id ? Guid.NewGuid() : instanceProperty.Id;
                }
            }

            var instancePropertiesOut = instance.FlowProperties.OfType<ModuleOutputFlowProperty>().ToList();
            var templatePropertiesOut = template.FlowProperties.OfType<ModuleOutputFlowProperty>().ToList();
            foreach (var instanceProperty in instancePropertiesOut)
            {
                var templateProperty = templatePropertiesOut.FirstOrDefault(x => x.TemplateId == instanceProperty.TemplateId);
                if (templateProperty != null)
                {
                    // Output ports follow the same rules as the input ports above.
                    templateProperty.OutputConnector.ReplaceConnectedIds(instanceProperty.OutputConnector.ConnectedIds);
                    templateProperty.Id = instanceProperty.Id == templateProperty.Id ? Guid.NewGuid() : instanceProperty.Id;
                }
            }

            // The template takes the instance's slot, so block order is kept. If no block with
            // that id is in the list, nothing is placed, but the template is still returned.
            var index = allBlocks.FindIndex(c => c.Id.Equals(instance.Id));
            if (index > -1)
                allBlocks[index] = template;
			
            return template;
        }
    }
}
