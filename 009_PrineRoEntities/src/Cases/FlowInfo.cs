using System;
using PrineRo.Entities.Settings.Enums;

namespace PrineRo.Entities.Cases
{
    /// <summary>
    /// A flow asset; its Title, Description and Type are kept in HierarchyItemMetadata.
    /// </summary>
    public class FlowInfo : Asset, IFlowchartHandler
    {
        public Guid FlowchartId { get; set; }

        public int TimeoutSeconds { get; set; }

        public VideoRecordingEnum VideoRecording { get; set; }

        public bool IsFailedUnlessPassed { get; set; }

        public int LoggingLevel { get; set; }

        public Guid? EnvironmentId { get; set; }
    }
}
