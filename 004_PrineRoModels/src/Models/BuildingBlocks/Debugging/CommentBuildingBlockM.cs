using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.FlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;
using System.Collections.Generic;

namespace PrineRo.Models.Models.BuildingBlocks.Debugging {
    /// <summary>
    /// Block that holds a free-text comment. It is the only block here without a header property.
    /// </summary>
    public sealed class CommentBuildingBlockM : BuildingBlockBase {
        #region Fields

        private List<string> searchBy;

        #endregion

        #region Constructor

        #endregion

        #region Methods

        protected override void OnInitialize() {
            Title = "Comment";
            AddFlowProperties(
                new CommentFlowProperty(this, TextFlowPropertyKeys.Comment, true));
        }

        public override IEnumerable<string> SearchBy {
            get {
                // "Note" and "Sticker" let a search find this block by those words as well as its
                // title. The list is cached on first read.
                return searchBy ?? (searchBy = new List<string> { Title, "Note", "Sticker" });
            }
        }

        /// <summary>
        /// The type argument must be this class so the copy stays a Comment.
        /// </summary>
        public override IBuildingBlockM Copy(System.DateTime time) =>
            CopyBB<CommentBuildingBlockM>(time);
        #endregion Methods
    }
}
