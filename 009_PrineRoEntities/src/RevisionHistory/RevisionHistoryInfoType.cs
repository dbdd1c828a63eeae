namespace PrineRo.Entities.RevisionHistory
{
    /// <summary>
    /// Kind of an asset recorded for a revision; older names stand as aliases of the kind a snapshot reads.
    /// </summary>
    public enum RevisionHistoryInfoType
    {
        /// <summary>
        /// Several names share each value, so ToString cannot tell aliases apart, and a switch may
        /// list only one name per value.
        /// </summary>
        FlowchartInfo = 0,
        Flowchart = FlowchartInfo,
        Flow = FlowchartInfo,
        TaskInfo = 1,
        FlowInfo = TaskInfo,
        TestCase = TaskInfo,
        SubflowInfo = 2,
        SubFlow = SubflowInfo,
        Template = SubflowInfo,
        Function = SubflowInfo,
        Component = SubflowInfo,
        ImageInfo = 3,
        InteractiveImage = ImageInfo,
        AddOrEdit = ImageInfo,
        ImageCollectionInfo = 4,
        ImageCollection = ImageCollectionInfo,
        Collection = ImageCollectionInfo,
        Modified = ImageCollectionInfo,
        DesktopElementInfo = 5,
        DesktopElement = DesktopElementInfo,
        Desktop = DesktopElementInfo,
        FlowNavigatorItems = DesktopElementInfo,
        GridElement = DesktopElementInfo,
        WebElementInfo = 6,
        WebElement = WebElementInfo,
        Web = WebElementInfo,
        Bank = WebElementInfo,
        DataFilesInfo = 7,
        DataFile = DataFilesInfo,
        DataFileData = DataFilesInfo,
        DataBank = DataFilesInfo,
        /// <summary>
        /// BaseSetting has no alias; a new kind needs its own number or it becomes an alias.
        /// </summary>
        BaseSetting = 8
    }

    public enum RevisionHistoryOperationType
    {
        /// <summary>
        /// Restored is 0, the default of an unset field.
        /// </summary>
        Restored = 0
    }
}
