namespace PrineRo.Entities
{
    public enum FlowchartType
    {
        Flow = 0,
        /// <summary>
        /// Shares 0 with Flow, so ToString may give either name.
        /// </summary>
        Task = Flow,
        Subflow = 1
    }
}
