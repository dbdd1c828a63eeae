namespace PrineRo.Common.Constants
{
    public enum ExpandCollapseStateEnum
    {
        /// <summary>
        /// Collapsed = 0 to LeafNode = 3 follow the UIA ExpandCollapseState order; keep this order
        /// so numeric casts stay aligned.
        /// </summary>
        Collapsed,
        Expanded,
        PartiallyExpanded,
        LeafNode
    }
}
