using System.Collections.Generic;
using PrineRo.Entities.Cases;
using PrineRo.Entities.Collection;
using PrineRo.Entities.CustomBlocks;
using PrineRo.Entities.DataFiles;
using PrineRo.Entities.Images;
using PrineRo.Entities.UIElements.Desktop;
using PrineRo.Entities.UIElements.Web;

namespace PrineRo.Entities.RevisionHistory
{
    /// <summary>
    /// The assets of one revision as entities; referenced flowcharts and sub-flows are those used by, not owned by, the revised assets.
    /// </summary>
    public class RevisionInfoSnapshot
    {
        public RevisionInfo RevisionInfo { get; set; }

        public List<FlowInfo> FlowInfos { get; set; }

        public List<SubFlowInfo> SubflowInfos { get; set; }

        public List<Flowchart> Flowcharts { get; set; }

        public List<Flowchart> ReferencedFlowcharts { get; set; }

        public List<SubFlowInfo> ReferencedSubflowInfos { get; set; }

        public List<DataFileInfo> DataFileInfo { get; set; }

        public List<DesktopElementInfo> DesktopElementInfo { get; set; }

        public List<WebElementInfo> WebElementInfo { get; set; }

        public List<ImageCollectionInfo> ImageCollectionInfo { get; set; }

        public List<InteractiveImageInfo> ImageInfo { get; set; }
    }
}
