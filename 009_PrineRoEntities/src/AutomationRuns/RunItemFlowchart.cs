using PrineRo.Entities.AssetsDBTypes;

namespace PrineRo.Entities.AutomationRuns
{
    public class RunItemFlowchart : BaseAsset, IAutomationRunsDBAsset
    {
        /// <summary>
        /// Held as raw bytes; nothing here reads or checks their format.
        /// </summary>
        public byte[] FlowchartBody { get; set; }
    }
}
