using PrineRo.Entities.Enums;
using PrineRo.Models.Models.Assets;
using System;
using System.Collections.Generic;

namespace PrineRo.Models.Models.Dashboard
{
    /// <summary>
    /// A dashboard tile: what it shows (WidgetType), over which time span and aggregation
    /// period, for which project, schedule and environments.
    /// </summary>
    public class WidgetM : AssetM
    {
        public WidgetTypeEnum WidgetType { get; set; }

        public int TileSize { get; set; }

        public TimespanEnum Timespan { get; set; }

        public AggregationPeriodEnum Aggregate { get; set; }

        public bool IsTimetaken { get; set; }

        public int NumberOfCases { get; set; }

        public Guid? ProjectId { get; set; }

        public Guid? ScheduleId { get; set; }

        public List<Guid> EnvironmentIdList { get; set; }
    }
}
