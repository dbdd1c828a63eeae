namespace PrineRo.Models.Models.FlowProperties.Keys
{
    /// <summary>
    /// Keys are listed alphabetically and each Key string equals its field name. The fields are
    /// public static and not readonly, so any code can replace a key. ReadRowBlock and
    /// UseDesktopWindowMethodsBlock are the keys of the read-row and use-window properties shown
    /// here.
    /// </summary>
    public class DictionaryContentBlockFlowPropertyKeys : FlowPropertyKeys<FlowProperties.BlockFlowProperties.DictionaryContentBlockFlowProperty>
    {
        public static DictionaryContentBlockFlowPropertyKeys BrowserModeBlock = new DictionaryContentBlockFlowPropertyKeys() { Key = "BrowserModeBlock" };
        public static DictionaryContentBlockFlowPropertyKeys ClearWebCookieBlock = new DictionaryContentBlockFlowPropertyKeys() { Key = "ClearWebCookieBlock" };
        public static DictionaryContentBlockFlowPropertyKeys ClickAndInvokePatternBlock = new DictionaryContentBlockFlowPropertyKeys() { Key = "ClickAndInvokePatternBlock" };
        public static DictionaryContentBlockFlowPropertyKeys FilterNumberBlock = new DictionaryContentBlockFlowPropertyKeys() { Key = "FilterNumberBlock" };
        public static DictionaryContentBlockFlowPropertyKeys FilterTextBlock = new DictionaryContentBlockFlowPropertyKeys() { Key = "FilterTextBlock" };
        public static DictionaryContentBlockFlowPropertyKeys GetSelectionResultBlock = new DictionaryContentBlockFlowPropertyKeys() { Key = "GetSelectionResultBlock" };
        public static DictionaryContentBlockFlowPropertyKeys GetWebCookieBlock = new DictionaryContentBlockFlowPropertyKeys() { Key = "GetWebCookieBlock" };
        public static DictionaryContentBlockFlowPropertyKeys HandleWebAlertBlock = new DictionaryContentBlockFlowPropertyKeys() { Key = "HandleWebAlertBlock" };
        public static DictionaryContentBlockFlowPropertyKeys HttpRequestBlock = new DictionaryContentBlockFlowPropertyKeys() { Key = "HttpRequestBlock" };
        public static DictionaryContentBlockFlowPropertyKeys PatternMethodsBlock = new DictionaryContentBlockFlowPropertyKeys() { Key = "PatternMethodsBlock" };
        /// <summary>
        /// Used by ReadRowFromDatabaseBlockFlowProperty for its row choice.
        /// </summary>
        public static DictionaryContentBlockFlowPropertyKeys ReadRowBlock = new DictionaryContentBlockFlowPropertyKeys() { Key = "ReadRowBlock" };
        public static DictionaryContentBlockFlowPropertyKeys RegularExpressionMethodBlock = new DictionaryContentBlockFlowPropertyKeys() { Key = "RegularExpressionMethodBlock" };
        public static DictionaryContentBlockFlowPropertyKeys ScrollBlock = new DictionaryContentBlockFlowPropertyKeys() { Key = "ScrollBlock" };
        public static DictionaryContentBlockFlowPropertyKeys SearchTextPatternBlock = new DictionaryContentBlockFlowPropertyKeys() { Key = "SearchTextPatternBlock" };
        public static DictionaryContentBlockFlowPropertyKeys SelectPatternBlock = new DictionaryContentBlockFlowPropertyKeys() { Key = "SelectPatternBlock" };
        public static DictionaryContentBlockFlowPropertyKeys SetUIElementValueBlock = new DictionaryContentBlockFlowPropertyKeys() { Key = "SetUIElementValueBlock" };
        /// <summary>
        /// Used by UseUIWindowDictionaryContentBlockFlowProperty.
        /// </summary>
        public static DictionaryContentBlockFlowPropertyKeys UseDesktopWindowMethodsBlock = new DictionaryContentBlockFlowPropertyKeys() { Key = "UseDesktopWindowMethodsBlock" };
        /// <summary>
        /// The Key string is exactly UseOccuranceBlock, so any lookup by text must use this form.
        /// </summary>
        public static DictionaryContentBlockFlowPropertyKeys UseOccuranceBlock = new DictionaryContentBlockFlowPropertyKeys() { Key = "UseOccuranceBlock" };
        public static DictionaryContentBlockFlowPropertyKeys WebDropdownFilterBlock = new DictionaryContentBlockFlowPropertyKeys() { Key = "WebDropdownFilterBlock" };
        public static DictionaryContentBlockFlowPropertyKeys WebNavigationTypeBlock = new DictionaryContentBlockFlowPropertyKeys() { Key = "WebNavigationTypeBlock" };
    }
}
