namespace PrineRo.Models.Models.FlowProperties.Keys
{
    /// <summary>
    /// Keys are listed alphabetically; keep that order when adding one. Each Key string equals its
    /// field name. The fields are public static and not readonly, so any code can replace a key.
    /// </summary>
    public class DictionaryFlowPropertyKeys : FlowPropertyKeys<FlowProperties.DataTypeFlowProperties.DictionaryFlowProperty>
    {
        public static DictionaryFlowPropertyKeys BreakIterationType = new DictionaryFlowPropertyKeys() { Key = "BreakIterationType" };
        public static DictionaryFlowPropertyKeys ChangeTextMethod = new DictionaryFlowPropertyKeys() { Key = "ChangeTextMethod" };
        public static DictionaryFlowPropertyKeys ComparationType = new DictionaryFlowPropertyKeys() { Key = "ComparationType" };
        public static DictionaryFlowPropertyKeys CompareFilter = new DictionaryFlowPropertyKeys() { Key = "CompareFilter" };
        public static DictionaryFlowPropertyKeys CompareOperator = new DictionaryFlowPropertyKeys() { Key = "CompareOperator" };
        public static DictionaryFlowPropertyKeys DockPosition = new DictionaryFlowPropertyKeys() { Key = "DockPosition" };
        /// <summary>
        /// Horizontal, vertical and scroll amounts are three separate keys, so each amount is
        /// chosen on its own.
        /// </summary>
        public static DictionaryFlowPropertyKeys HorizontalAmount = new DictionaryFlowPropertyKeys() { Key = "HorizontalAmount" };
        public static DictionaryFlowPropertyKeys ImageColorPrecision = new DictionaryFlowPropertyKeys() { Key = "ImageColorPrecision" };
        public static DictionaryFlowPropertyKeys ImagePixelsPrecision = new DictionaryFlowPropertyKeys() { Key = "ImagePixelsPrecision" };
        public static DictionaryFlowPropertyKeys ImageScalePrecision = new DictionaryFlowPropertyKeys() { Key = "ImageScalePrecision" };
        public static DictionaryFlowPropertyKeys InputType = new DictionaryFlowPropertyKeys() { Key = "InputType" };
        public static DictionaryFlowPropertyKeys KeySpeed = new DictionaryFlowPropertyKeys() { Key = "KeySpeed" };
        public static DictionaryFlowPropertyKeys Method = new DictionaryFlowPropertyKeys() { Key = "Method" };
        public static DictionaryFlowPropertyKeys Mode = new DictionaryFlowPropertyKeys() { Key = "Mode" };
        public static DictionaryFlowPropertyKeys MouseButton = new DictionaryFlowPropertyKeys() { Key = "MouseButton" };
        public static DictionaryFlowPropertyKeys MouseSpeed = new DictionaryFlowPropertyKeys() { Key = "MouseSpeed" };
        public static DictionaryFlowPropertyKeys NumberType = new DictionaryFlowPropertyKeys() { Key = "NumberType" };
        public static DictionaryFlowPropertyKeys OcrConcurrency = new DictionaryFlowPropertyKeys() { Key = "OcrConcurrency" };
        public static DictionaryFlowPropertyKeys OcrLanguage = new DictionaryFlowPropertyKeys() { Key = "OcrLanguage" };
        public static DictionaryFlowPropertyKeys OcrRunMode = new DictionaryFlowPropertyKeys() { Key = "OcrRunMode" };
        public static DictionaryFlowPropertyKeys ScrollAmount = new DictionaryFlowPropertyKeys() { Key = "ScrollAmount" };
        public static DictionaryFlowPropertyKeys StartAction = new DictionaryFlowPropertyKeys() { Key = "StartAction" };
        public static DictionaryFlowPropertyKeys StartListeningType = new DictionaryFlowPropertyKeys() { Key = "StartListeningType" };
        /// <summary>
        /// The generic string Type is shared by every dictionary property keyed with it.
        /// </summary>
        public static DictionaryFlowPropertyKeys Type = new DictionaryFlowPropertyKeys() { Key = "Type" };
        public static DictionaryFlowPropertyKeys UploadSource = new DictionaryFlowPropertyKeys() { Key = "UploadSource" };
        /// <summary>
        /// UseDesktopWindowCondition and UseDesktopWindowMethod are distinct keys for two separate
        /// choices.
        /// </summary>
        public static DictionaryFlowPropertyKeys UseDesktopWindowCondition = new DictionaryFlowPropertyKeys() { Key = "UseDesktopWindowCondition" };
        public static DictionaryFlowPropertyKeys UseDesktopWindowMethod = new DictionaryFlowPropertyKeys() { Key = "UseDesktopWindowMethod" };
        public static DictionaryFlowPropertyKeys VerticalAmount = new DictionaryFlowPropertyKeys() { Key = "VerticalAmount" };
        public static DictionaryFlowPropertyKeys WindowVisualState = new DictionaryFlowPropertyKeys() { Key = "WindowVisualState" };
    }
}
