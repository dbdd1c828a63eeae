using System;
using System.Collections.Generic;
using PrineRo.AutomationStudio.Common.Communication.Messages.Assets.Base.Requests;
using PrineRo.Entities;
using PrineRo.Entities.Cases;
using PrineRo.Entities.Collection;
using PrineRo.Entities.CustomBlocks;
using PrineRo.Entities.DataFiles;
using PrineRo.Entities.Images;
using PrineRo.Entities.UIElements.Desktop;
using PrineRo.Entities.UIElements.Web;

namespace PrineRo.AutomationStudio.Common.Communication.Messages.RestoreFlow
{
    /// <summary>
    /// The assets of a flow as a revision had them, to be written back over the current ones.
    /// </summary>
    public class RestoreFlowWriteMessage : IBaseMessage
    {
        public Guid MessageId { get; set; }

        public FlowTreeHierarchyItem OriginalHierarchyItem { get; set; }

        public List<FlowTreeHierarchyItem> HierarchyItems { get; set; }

        public List<HierarchyItemMetadata> Metadatas { get; set; }

        public List<FlowInfo> FlowInfos { get; set; }

        public List<SubFlowInfo> SubFlowInfos { get; set; }

        public List<Flowchart> Flowcharts { get; set; }

        public List<DataFileInfo> DataFileInfos { get; set; }

        public List<DesktopElementInfo> DesktopElementInfos { get; set; }

        public List<WebElementInfo> WebElementInfos { get; set; }

        public List<InteractiveImageInfo> InteractiveImageInfos { get; set; }

        public List<ImageCollectionInfo> ImageCollectionInfos { get; set; }

        /// <summary>
        /// Per flowchart id, the restored assets that flowchart uses.
        /// </summary>
        public Dictionary<Guid, List<Asset>> AffectedFlowChartsInfo { get; set; }

        public int Version { get; set; }
    }
}
