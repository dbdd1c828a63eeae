namespace Calvanix.Models.Models.FlowProperties.Keys
{
    public class DictionaryContentBlockFlowPropertyKeys
    {
        public static DictionaryContentBlockFlowPropertyKeys DragUIElementDropPositionBlock = new DictionaryContentBlockFlowPropertyKeys { Key = "DragUIElementDropPositionBlock" };

        /// <summary>
        /// Private setter, so only initializers inside this class can set the key.
        /// </summary>
        public string Key { get; private set; }
    }
}
