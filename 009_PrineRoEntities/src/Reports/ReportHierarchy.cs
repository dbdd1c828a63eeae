namespace PrineRo.Entities.Reports
{
    public class ReportHierarchy : BaseHierarchyItem
    {
        /// <summary>
        /// Builds the tree node of a report; the node and its metadata row share the report's Id.
        /// </summary>
        public static ReportHierarchy FromReportInfo(ReportInfo info)
        {
            return new ReportHierarchy
            {
                Id = info.Id,
                MetadataId = info.Id,
                ParentId = info.ParentId,
                PreviousSiblingId = info.PreviousSiblingId,
                Title = info.Title,
                Description = info.Description,
                Type = info.Type,
                DateCreation = info.DateCreation,
                DateModify = info.DateModify
            };
        }
    }
}
