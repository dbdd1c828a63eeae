namespace PrineRo.Models.Models.FlowProperties.Keys
{
    /// <summary>
    /// Keys for text properties. Some strings repeat keys of other classes. "ValueA" and "ValueB"
    /// are also number keys, and "Text" and "TrimCharacters" are also TypeTextBlock keys.
    /// </summary>
    public class TextFlowPropertyKeys : FlowPropertyKeys<FlowProperties.DataTypeFlowProperties.TextFlowProperty>
    {
        public static TextFlowPropertyKeys Text = new TextFlowPropertyKeys() { Key = "Text" };
        public static TextFlowPropertyKeys Text2 = new TextFlowPropertyKeys() { Key = "Text2" };
        public static TextFlowPropertyKeys OldValue = new TextFlowPropertyKeys() { Key = "OldValue" };
        public static TextFlowPropertyKeys NewValue = new TextFlowPropertyKeys() { Key = "NewValue" };
        public static TextFlowPropertyKeys Splitter = new TextFlowPropertyKeys() { Key = "Splitter" };
        public static TextFlowPropertyKeys SubText = new TextFlowPropertyKeys() { Key = "SubText" };
        public static TextFlowPropertyKeys SubTextLast = new TextFlowPropertyKeys() { Key = "SubTextLast" };
        public static TextFlowPropertyKeys SentTo = new TextFlowPropertyKeys() { Key = "SentTo" };
        public static TextFlowPropertyKeys Subject = new TextFlowPropertyKeys() { Key = "Subject" };
        public static TextFlowPropertyKeys FilterValueText = new TextFlowPropertyKeys() { Key = "FilterValueText" };
        public static TextFlowPropertyKeys SearchTextPattern = new TextFlowPropertyKeys() { Key = "SearchTextPattern" };
        public static TextFlowPropertyKeys Name = new TextFlowPropertyKeys() { Key = "Name" };
        public static TextFlowPropertyKeys Default = new TextFlowPropertyKeys() { Key = "Default" };
        public static TextFlowPropertyKeys TextResult = new TextFlowPropertyKeys() { Key = "TextResult" };
        public static TextFlowPropertyKeys Comment = new TextFlowPropertyKeys() { Key = "Comment" };
        /// <summary>
        /// A string passed to the NumberFlowPropertyKeys helpers finds only the number key of the
        /// same name, which allows negatives and fractions.
        /// </summary>
        public static TextFlowPropertyKeys ValueA = new TextFlowPropertyKeys() { Key = "ValueA" };
        public static TextFlowPropertyKeys ValueB = new TextFlowPropertyKeys() { Key = "ValueB" };
        public static TextFlowPropertyKeys TrimCharacters = new TextFlowPropertyKeys() { Key = "TrimCharacters" };
        public static TextFlowPropertyKeys PadCharactersLeft = new TextFlowPropertyKeys() { Key = "PadCharactersLeft" };
        public static TextFlowPropertyKeys PadCharactersRight = new TextFlowPropertyKeys() { Key = "PadCharactersRight" };
        public static TextFlowPropertyKeys GroupSeparator = new TextFlowPropertyKeys() { Key = "GroupSeparator" };
        public static TextFlowPropertyKeys DecimalSeparator = new TextFlowPropertyKeys() { Key = "DecimalSeparator" };
        public static TextFlowPropertyKeys RegularExpression = new TextFlowPropertyKeys() { Key = "RegularExpression" };
        public static TextFlowPropertyKeys Replacement = new TextFlowPropertyKeys() { Key = "Replacement" };
        public static TextFlowPropertyKeys UserAgent = new TextFlowPropertyKeys() { Key = "UserAgent" };
        public static TextFlowPropertyKeys ResponseHeaders = new TextFlowPropertyKeys() { Key = "ResponseHeaders" };
        public static TextFlowPropertyKeys ResponseCode = new TextFlowPropertyKeys() { Key = "ResponseCode" };
        public static TextFlowPropertyKeys ResponseBody = new TextFlowPropertyKeys() { Key = "ResponseBody" };
        public static TextFlowPropertyKeys Password = new TextFlowPropertyKeys() { Key = "Password" };
        public static TextFlowPropertyKeys Input = new TextFlowPropertyKeys() { Key = "Input" };
        public static TextFlowPropertyKeys SetValue = new TextFlowPropertyKeys() { Key = "SetValue" };
    }
}
