using System;

namespace PrineRo.Models.Versioning
{
    /// <summary>
    /// Version of the flowchart file format: the one the newest flowchart upgrade worker writes.
    /// </summary>
    public static class FlowchartVersion
    {
        public static readonly Version Current = new Version(2, 29);

        public static string CurrentString => Current.ToString();
    }
}
