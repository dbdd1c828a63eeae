namespace PrineRo.Models.Models.FlowProperties.Keys
{
    /// <summary>
    /// Keys for typed text block properties. New instances come only from Create, because the
    /// constructor is private.
    /// </summary>
    public class TypeTextBlockFlowPropertyKeys : FlowPropertyKeys<FlowProperties.BlockFlowProperties.TypeTextBlockFlowProperty>
    {
        /// <summary>
        /// Returns null for a null or empty key, so callers must check the result before use.
        /// </summary>
        public static TypeTextBlockFlowPropertyKeys Create(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return null;
            }
            return new TypeTextBlockFlowPropertyKeys(key);
        }
        private TypeTextBlockFlowPropertyKeys(string key)
        {
            Key = key;
        }

        /// <summary>
        /// Every field here passes a non-empty literal to Create, so none of these keys is null.
        /// </summary>
        public static TypeTextBlockFlowPropertyKeys PadCharacters = Create("PadCharacters");

        public static TypeTextBlockFlowPropertyKeys TrimCharacters = Create("TrimCharacters");

        public static TypeTextBlockFlowPropertyKeys Text = Create("Text");

        public static TypeTextBlockFlowPropertyKeys Headers = Create("Headers");

        public static TypeTextBlockFlowPropertyKeys Body = Create("Body");

        public static TypeTextBlockFlowPropertyKeys Url = Create("Url");

        public static TypeTextBlockFlowPropertyKeys Folder = Create("Folder");

        public static TypeTextBlockFlowPropertyKeys FilePath = Create("FilePath");

        public static TypeTextBlockFlowPropertyKeys Query = Create("Query");

        public static TypeTextBlockFlowPropertyKeys AppName = Create("AppName");

        public static TypeTextBlockFlowPropertyKeys Code = Create("Code");
    }
}
