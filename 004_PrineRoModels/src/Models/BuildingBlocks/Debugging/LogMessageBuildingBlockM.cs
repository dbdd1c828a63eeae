using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.FlowProperties;
using PrineRo.Models.Models.FlowProperties.BlockFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using System.Collections.Generic;

namespace PrineRo.Models.Models.BuildingBlocks.Debugging {
    /// <summary>
    /// Debugging block that logs a message. It holds only a header and the text to log.
    /// </summary>
    public class LogMessageBuildingBlockM : BuildingBlockBase {
        #region Fields

        private List<string> searchBy;

        #endregion

        #region Constructor

        #endregion

        #region Methods

        protected override void OnInitialize() {
            Title = "Log message";
            AddFlowProperties(
                new HeaderFlowProperty(this),
                new TypeTextBlockFlowProperty(this, TypeTextBlockFlowPropertyKeys.Text, false, false, true, false, true, false, null, true, false));
        }

        public override IEnumerable<string> SearchBy {
            get {
                // The title is the only keyword. The list is made on first read and cached, so it
                // keeps the Title of that moment.
                return searchBy ?? (searchBy = new List<string> { Title });
            }
        }

        /// <summary>
        /// The type argument must be this class for the copy to keep its type.
        /// </summary>
        public override IBuildingBlockM Copy(System.DateTime time) =>
            CopyBB<LogMessageBuildingBlockM>(time);
        #endregion Methods
    }

}
