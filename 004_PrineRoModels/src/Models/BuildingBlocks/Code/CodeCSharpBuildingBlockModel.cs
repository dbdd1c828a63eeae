using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Models.Constants;
using PrineRo.Models.Dictionaries.Library;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.Cases;
using PrineRo.Models.Models.FlowProperties;
using PrineRo.Models.Models.FlowProperties.BlockFlowProperties;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.BuildingBlocks.Code
{
    /// <summary>
    /// Building block that runs C# code.
    /// </summary>
    public class CodeCSharpBuildingBlockModel : BuildingBlockBase
    {
        private List<string> _searchBy;

        protected override void OnInitialize()
        {
            Title = "C# Code";
            // Timeout defaults to 60, six times the 10 used by the desktop UI blocks.
            AddFlowProperties(
                new HeaderFlowProperty(this),

                new CodeCSharpFlowProperty(this, true),

                new FieldsBlockFlowProperty(this, FlowPropertyType.Value,
                    TypeTextBlockFlowPropertyKeys.Code,
                    ConnectorDirectionEnum.None, false, true, true),

                new SignalFlowProperty(this, FlowPropertyType.Execution, SignalFlowPropertyKeys.Incorrect),

                new NumberFlowProperty(this, NumberFlowPropertyKeys.Timeout, 60d, false)
            );
        }

        public override IEnumerable<string> SearchBy
        {
            get
            {
                // Computed once. The window-mode keys are copied with ToList, so modes added to
                // the dictionary later are not searchable.
                if (_searchBy != null) return _searchBy;

                var searchBy = new List<string> { Title, "Code", "C#" };
                var windowModes = WindowModeDictionary.Dictionary.Keys.ToList();
                // Each window-mode name also finds this block.
                searchBy.AddRange(windowModes);
                _searchBy = searchBy;
                return _searchBy;
            }
        }

        public override IBuildingBlockM Copy(DateTime time)
        {
            return CopyBB<CodeCSharpBuildingBlockModel>(time);
        }
    }
}
