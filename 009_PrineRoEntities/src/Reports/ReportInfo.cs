using System;

namespace PrineRo.Entities.Reports
{
    /// <summary>
    /// The stored report: only Id, IsDeleted, GroupBy and Hash are its own columns, the rest comes from its metadata and hierarchy rows.
    /// </summary>
    public class ReportInfo : Asset
    {
        public Guid? ParentId { get; set; }

        public Guid? PreviousSiblingId { get; set; }

        public string GroupBy { get; set; }

        public int Hash { get; set; }
    }
}
