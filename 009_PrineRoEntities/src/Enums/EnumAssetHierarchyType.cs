namespace PrineRo.Entities.Enums
{
    /// <summary>
    /// Kind of a tree item or asset; older names stand as aliases of the kind they denote.
    /// </summary>
    public enum EnumAssetHierarchyType
    {
        None = 0,
        Folder = 1,
        /// <summary>
        /// Aliases share a number, so Case == Flow == 4. ToString on such a value may print any of
        /// its names, so parse and compare by number.
        /// </summary>
        FolderAsset = Folder,
        ParentFolder = Folder,
        Project = Folder,
        RootFolder = 2,
        RootSharedFolder = 3,
        Flow = 4,
        Flowchart = Flow,
        WindowsFlow = Flow,
        Case = Flow,
        SubFlow = 5,
        Subflow = SubFlow,
        CustomeBlock = SubFlow,
        DataFile = 6,
        File = DataFile,
        InteractiveImage = 7,
        Image = InteractiveImage,
        ImageCollection = 8,
        Collection = ImageCollection,
        InteractiveImagesCollection = ImageCollection,
        WebElement = 9,
        WebUIElement = WebElement,
        UIWebElement = WebElement,
        DesktopElement = 10,
        DesktopUIElement = DesktopElement,
        Element = DesktopElement,
        Code = 11,
        Asset = 12,
        Environment = 13,
        Schedule = 14,
        TemporarySchedule = 15,
        Report = 16,
        Dashboard = 17,
        /// <summary>
        /// Values from 100 up form a block of their own, apart from the kinds 0 to 17.
        /// </summary>
        TESTCASE_TESTCASE = 100,
        FLOWCHARTS_SUBFLOW = 101,
        FLOWCHARTS_FUNCTION = 102,
        FLOWCHARTS_COMPONENT = 103,
        SETTINGS_BASE_SETTING = 104,
        GRID_ELEMENT = 105,
        DATABANKSNEW = 106,
        SCREEN = 107
    }
}
