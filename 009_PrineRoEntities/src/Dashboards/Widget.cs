using System;
using PrineRo.Entities.Enums;

namespace PrineRo.Entities.Dashboards
{
    /// <summary>
    /// A dashboard tile; ParentId is the dashboard, PreviousSiblingId comes from DashboardWidgetSortOrder.
    /// </summary>
    public class Widget : SoftDeletableAsset, IBaseAssetHierarchy
    {
        public Guid? ParentId { get; set; }

        /// <summary>
        /// Filled from DashboardWidgetSortOrder, not from the widget row.
        /// </summary>
        public Guid? PreviousSiblingId { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public WidgetTypeEnum WidgetType { get; set; }

        /// <summary>
        /// Together with AggregationPeriod and Timespan, this sets how the widget groups runs.
        /// </summary>
        public AggregationTypeEnum AggregationType { get; set; }

        public AggregationPeriodEnum AggregationPeriod { get; set; }

        public TimespanEnum Timespan { get; set; }

        public int TileSize { get; set; }

        public bool IsTimetaken { get; set; }

        public int NumberOfCases { get; set; }
    }
}
