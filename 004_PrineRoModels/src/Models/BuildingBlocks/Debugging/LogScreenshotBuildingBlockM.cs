using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.FlowProperties;
using PrineRo.Models.Models.FlowProperties.BlockFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using System.Collections.Generic;

namespace PrineRo.Models.Models.BuildingBlocks.Debugging {
    /// <summary>
    /// Debugging block that logs a screenshot. It offers the same no-movement wait as the find
    /// blocks, with the timeout defaulting to 3.
    /// </summary>
    public class LogScreenshotBuildingBlockM : BuildingBlockBase {
        #region Fields

        private List<string> searchBy;

        #endregion

        #region Constructor

        #endregion

        #region Methods

        protected override void OnInitialize() {
            Title = "Log screenshot";
            AddFlowProperties(
                new HeaderFlowProperty(this),
                new BooleanNumberBlockFlowProperty(this, BooleanFlowPropertyKeys.WaitNoMovement, NumberFlowPropertyKeys.NoMovementTimeout, 3, BooleanNumberBlockFlowPropertyKeys.NoMovement));
        }

        public override IEnumerable<string> SearchBy {
            get {
                // Only the title is searchable. The list is built once on first read and reused
                // afterwards.
                return searchBy ?? (searchBy = new List<string> { Title });
            }
        }

        /// <summary>
        /// The type argument must name this class so the copy keeps the screenshot block type.
        /// </summary>
        public override IBuildingBlockM Copy(System.DateTime time) =>
            CopyBB<LogScreenshotBuildingBlockM>(time);
        #endregion Methods
    }

}
