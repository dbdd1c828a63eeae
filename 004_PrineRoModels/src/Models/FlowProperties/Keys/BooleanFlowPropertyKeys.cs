namespace PrineRo.Models.Models.FlowProperties.Keys
{
    using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;

    public class BooleanFlowPropertyKeys : FlowPropertyKeys<BooleanFlowProperty>
    {
        /// <summary>
        /// Returns null for a null or empty key instead of building a key around it, so callers
        /// must check the result.
        /// </summary>
        public static BooleanFlowPropertyKeys Create(string key)
        {
            return string.IsNullOrEmpty(key) ? null : new BooleanFlowPropertyKeys(key);
        }

        /// <summary>
        /// Unlike Create, this constructor accepts a null or empty key unchanged.
        /// </summary>
        public BooleanFlowPropertyKeys(string key)
        {
            this.Key = key;
        }

        /// <summary>
        /// These fields are static but not readonly, so any code can replace a shared key. Each
        /// token is a non-empty literal, so Create never yields null here.
        /// </summary>
        public static BooleanFlowPropertyKeys CheckBox = Create("CheckBox");
        public static BooleanFlowPropertyKeys WaitNoMovement = Create("WaitNoMovement");
        public static BooleanFlowPropertyKeys IsSplitLines = Create("IsSplitLines");
        public static BooleanFlowPropertyKeys WaitNotFound = Create("WaitNotFound");
        public static BooleanFlowPropertyKeys DoubleClick = Create("DoubleClick");
        public static BooleanFlowPropertyKeys IsRound = Create("IsRound");
        public static BooleanFlowPropertyKeys IsCaseSensitivity = Create("IsCaseSensitivity");
        public static BooleanFlowPropertyKeys IsDirtyEdgeMode = Create("IsDirtyEdgeMode");
        public static BooleanFlowPropertyKeys FirstRowIsHeader = Create("FirstRowIsHeader");
        public static BooleanFlowPropertyKeys ReleaseAllKeys = Create("ReleaseAllKeys");
        public static BooleanFlowPropertyKeys Validate = Create("Validate");
        public static BooleanFlowPropertyKeys WaitDOMChange = Create("WaitDOMChange");
        public static BooleanFlowPropertyKeys WaitRequests = Create("WaitRequests");
        public static BooleanFlowPropertyKeys WaitNoChanges = Create("WaitNoChanges");
        public static BooleanFlowPropertyKeys Uppercase = Create("Uppercase");
        public static BooleanFlowPropertyKeys Numbers = Create("Numbers");
        public static BooleanFlowPropertyKeys Symbols = Create("Symbols");
    }
}
