using System;
using System.Collections.Generic;
using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.FlowProperties;
using PrineRo.Models.Models.FlowProperties.BlockFlowProperties;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;

namespace PrineRo.Models.Models.BuildingBlocks.DesktopUIElements
{
    /// <summary>
    /// Building block that starts an application; its flow properties are defined in OnInitialize.
    /// </summary>
    public class StartApplicationBuildingBlockModel : BuildingBlockBase
    {
        private IEnumerable<string> _searchBy;
        
        protected override void OnInitialize()
        {
            Title = "Start Application";
            AddFlowProperties(
                new HeaderFlowProperty(this),
                new AppNameTextBlockFlowProperty(this, TypeTextBlockFlowPropertyKeys.AppName, false, true, false, true, false, null, true, false,
                    new FolderTextBlockFlowProperty(this, TypeTextBlockFlowPropertyKeys.Folder, true, false, true),
                    new TypeTextBlockFlowProperty(this, TypeTextBlockFlowPropertyKeys.Text, false, false, true, false, true)),
                new SignalFlowProperty(this, FlowPropertyType.Execution, SignalFlowPropertyKeys.Incorrect),
                new SignalFlowProperty(this, FlowPropertyType.Value, SignalFlowPropertyKeys.Window)
            );
        }

        /// <summary>
        /// Built on first read and cached, so later Title changes are not reflected in search
        /// terms.
        /// </summary>
        public override IEnumerable<string> SearchBy => _searchBy ?? (_searchBy = new List<string>
        {
            Title,
            BuildingBlockSearchByConstants.Application,
            BuildingBlockSearchByConstants.DesktopUI,
        });

        public override IBuildingBlockM Copy(DateTime time)
        {
            // Passing the concrete type lets the copy keep this block's type and properties.
            return CopyBB<StartApplicationBuildingBlockModel>(time);
        }
    }
}
