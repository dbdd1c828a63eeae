using Calvanix.Models.Models.Cases;
using PrineRo.Entities;

namespace Calvanix.Models.BusinessModels.FlowchartBuilder.Convertors
{
    public static class FlowchartEntityHelper
    {
        /// <summary>
        /// The stored form of a new flowchart: a flow with the model's blocks and properties.
        /// </summary>
        public static Flowchart Convert(FlowchartM model)
        {
            return new Flowchart
            {
                Id = model.Id,
                Type = FlowchartType.Flow,
                ZoomFactor = model.ZoomFactor,
                BuildingBlocks = model.BuildingBlocks,
                FlowProperties = model.FlowProperties
            };
        }
    }
}
