using PrineRo.Models.Models.Cases;
using PrineRo.Models.Models.FlowProperties;

namespace PrineRo.Models.Models.Abstractions.BuildingBlocks
{
    public abstract class ModuleBuildingBlockM
        :BuildingBlockBase
    {
        #region Methods

        protected ModuleBuildingBlockM()
            :base()
        { }
        protected ModuleBuildingBlockM(string title)
            :base(title)
        { }

        /// <summary>
        /// Adds the header property. An existing Flowchart is kept, so re-initializing does not
        /// drop the nested flowchart.
        /// </summary>
        protected override void OnInitialize()
        {
            this.AddFlowProperties(
                new ModuleHeaderFlowProperty(this));

            this.Flowchart = this.Flowchart ?? new FlowchartM();
        }

        #endregion Methods

        #region Properties

        public FlowchartM Flowchart { get; set; }

        #endregion Properties
    }
}
