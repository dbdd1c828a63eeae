using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.FlowProperties;
using PrineRo.Models.Models.FlowProperties.BlockFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using System;
using System.Collections.Generic;

namespace PrineRo.Models.Models.BuildingBlocks.SetValue
{
	public sealed class TextBuildingBlockM : BuildingBlockBase
	{
        private List<string> searchBy = null;
        protected override void OnInitialize()
		{
			Title = "Set text";

			// Same Text key as the click-text block, but this passes true for the first and fourth
			// flags where that block passes false.
			AddFlowProperties(
				new HeaderFlowProperty(this),
				new TypeTextBlockFlowProperty(this, TypeTextBlockFlowPropertyKeys.Text, true, false, true, true, true, false, null, true, false));
		}

        public override IEnumerable<string> SearchBy
        {
            // Built once on first read, so it holds Title as it was then.
            get => searchBy ?? (searchBy = new List<string> { Title, "Create", "Define", "Make", "String", "Value" });
        }

        public override IBuildingBlockM Copy(DateTime time)
		{
			return CopyBB<TextBuildingBlockM>(time);
		}
	}
}
