using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.FlowProperties;
using PrineRo.Models.Models.FlowProperties.BlockFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using System.Collections.Generic;

namespace PrineRo.Models.Models.BuildingBlocks.Debugging {
    /// <summary>
    /// Debugging block for timing steps. Besides the header, its only property is a time result.
    /// </summary>
    public class StopwatchBuildingBlockM : BuildingBlockBase {
        #region Fields

        private List<string> searchBy;

        #endregion

        #region Constructor

        #endregion

        #region Methods

        protected override void OnInitialize() {
            Title = "Stopwatch";
            AddFlowProperties(
                new HeaderFlowProperty(this),
                new TimeBlockFlowProperty(this, TimeBlockFlowPropertyKeys.ResultTimeBlock, true));
        }

        public override IEnumerable<string> SearchBy {
            get {
                // The title is the sole keyword. It is cached on first read, so a Title change
                // after that is not seen.
                return searchBy ?? (searchBy = new List<string> { Title });
            }
        }

        /// <summary>
        /// The type argument must match this class so the copy stays a Stopwatch.
        /// </summary>
        public override IBuildingBlockM Copy(System.DateTime time) =>
            CopyBB<StopwatchBuildingBlockM>(time);
        #endregion Methods
    }

}
