using System;
using System.Collections.Generic;

namespace Calvanix.Models.Models.AutomationRuns.DashboardAggregation
{
    /// <summary>
    /// One value of a dashboard chart, labelled by Argument and, for period charts, dated.
    /// </summary>
    public class ChartPoint
    {
        public ChartPoint(string argument, double value)
        {
            Argument = argument;
            Value = value;
        }

        public ChartPoint(DateTime timestamp, string argument, double value) : this(argument, value)
        {
            Timestamp = timestamp;
        }

        public string Argument { get; set; }

        public double Value { get; set; }

        public DateTime? Timestamp { get; set; }
    }

    /// <summary>
    /// The chart series of one dashboard widget; Id is the widget's.
    /// </summary>
    public class AutomationRunDashboardAggregation
    {
        public Guid Id { get; set; }

        public List<ChartPoint> Timetaken { get; set; } = new List<ChartPoint>();

        public List<ChartPoint> FailedCases { get; set; } = new List<ChartPoint>();

        public List<ChartPoint> InconclusiveCases { get; set; } = new List<ChartPoint>();

        public List<ChartPoint> PassedCases { get; set; } = new List<ChartPoint>();
    }
}
