using System;
using System.Collections.Generic;
using PrineRo.Entities.RevisionHistory;

namespace PrineRo.AutomationStudio.Common.BusinessEntities.RevisionHistory
{
    /// <summary>
    /// A revision in its stored shape: the revision info and the revision rows of every asset it
    /// covers.
    /// </summary>
    public class RevisionFullInfoSnapshot
    {
        public RevisionInfo Info { get; set; }

        public List<FlowInfoRevision> FlowInfos { get; set; }

        public List<SubFlowFullRevision> SubflowInfos { get; set; }

        public List<FlowchartFullRevision> Flowcharts { get; set; }

        public List<Guid> ReferencedFlowcharts { get; set; }

        public List<SubFlowFullRevision> ReferencedSubflowInfos { get; set; }

        public List<DataFileRevision> DataFileInfo { get; set; }

        public List<DesktopElementFullRevision> DesktopElementInfo { get; set; }

        public List<WebElementFullRevision> WebElementInfo { get; set; }

        public List<ImageCollectionFullRevision> ImageCollectionInfo { get; set; }

        public List<InteractiveImageRevision> ImageInfo { get; set; }
    }
}
