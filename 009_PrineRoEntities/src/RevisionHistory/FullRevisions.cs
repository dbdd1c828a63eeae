using System.Collections.Generic;

namespace PrineRo.Entities.RevisionHistory
{
    /// <summary>
    /// A flowchart revision with the revisions of its blocks, properties, links and values.
    /// </summary>
    public class FlowchartFullRevision
    {
        public FlowchartRevision Flowchart { get; set; }

        public List<BuildingBlockRevision> BuildingBlocks { get; set; }

        public List<FlowPropertyRevision> FlowProperties { get; set; }

        public List<ConnectedPropertyRevision> Connectors { get; set; }

        /// <summary>
        /// One list per value kind, since each kind has its own table; a new value kind needs its
        /// own list here.
        /// </summary>
        public List<LBooleanRevision> LBooleanRevision { get; set; }

        public List<LNumberRevision> LNumberRevision { get; set; }

        public List<LDateTimeRevision> LDateTimeRevision { get; set; }

        public List<LDateRevision> LDateRevision { get; set; }

        public List<LTimeRevision> LTimeRevision { get; set; }

        public List<LTextEntityRevision> LTextEntityRevision { get; set; }

        public List<LPositionRevision> LPositionRevision { get; set; }

        public List<LAreaRevision> LAreaRevision { get; set; }

        public List<LFileRevision> LFileRevision { get; set; }

        public List<LDesktopElementRevision> LDesktopElementRevision { get; set; }

        public List<LWebElementRevision> LWebElementRevision { get; set; }

        public List<LImageRevision> LImageRevision { get; set; }

        public List<LImageCollectionRevision> LImageCollectionRevision { get; set; }

        /// <summary>
        /// Items of image collection values, held beside the collection revisions.
        /// </summary>
        public List<LImageCollectionItemRevision> LImageCollectionItemRevision { get; set; }

        public List<LCodeCSharpRevision> LCodeCSharpRevision { get; set; }

        /// <summary>
        /// References of the C# code values, as AssemblyReferenceEntity rows are kept beside them.
        /// </summary>
        public List<AssemblyReferenceRevision> AssemblyReferenceRevision { get; set; }
    }

    public class SubFlowFullRevision
    {
        public SubFlowRevision Element { get; set; }

        public List<FlowPropertyRevision> FlowProperties { get; set; }

        public List<ConnectedPropertyRevision> Connectors { get; set; }
    }

    public class DesktopElementFullRevision
    {
        public DesktopElementRevision Element { get; set; }

        public List<DesktopPatternMethodRevision> Methods { get; set; }

        public List<DesktopFieldRevision> Fields { get; set; }
    }

    public class WebElementFullRevision
    {
        public WebElementRevision Element { get; set; }

        public List<WebFieldRevision> Fields { get; set; }
    }

    public class ImageCollectionFullRevision
    {
        public ImageCollectionRevision Element { get; set; }

        public List<ImageCollectionItemRevision> Items { get; set; }
    }
}
