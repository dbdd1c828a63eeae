using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.UnitsOfWork.AutomationRuns;
using PrineRo.Base.DB;
using PrineRo.Entities;
using PrineRo.Entities.AutomationRuns;
using PrineRo.Entities.Dashboards;
using PrineRo.Entities.Enums;
using Calvanix.Models.Extensions;
using Calvanix.Models.Models.AutomationRuns.DashboardAggregation;

namespace PrineRo.DB.Manager.UnitsOfWork
{
    /// <summary>
    /// Main database unit of work for WidgetAggregation.
    /// </summary>
    public static class WidgetAggregationUnitOfWork
    {
        /// <summary>
        /// Gets MainDbSession.
        /// </summary>
        private static IMainDBSession MainDbSession => DBContainer.Get<IMainDBSession>();

        /// <summary>
        /// Gets aggregation data by <paramref name="widgetId"/>.
        /// </summary>
        /// <returns>Returns aggregation.</returns>
        public static AutomationRunDashboardAggregation GetAggregation(Guid widgetId)
        {
            var widget = WidgetUnitOfWork.Get(widgetId);
            if (widget == null)
                return new AutomationRunDashboardAggregation {Id = widgetId};

            var runs = GetAutomationRunItemsByProject();

            if (widget.EnvironmentFilter.Any())
                runs = GetTestRunsByEnvironment(runs, widget.EnvironmentFilter);

            // With a null schedule id no schedule filter is applied and the list passes through
            // unchanged.
            runs = GetCaseRunsBySchedule(null, runs);

            // The start date for All needs at least one run, so an empty set returns an empty
            // aggregation here first.
            if (!runs.Any())
                return new AutomationRunDashboardAggregation {Id = widgetId};
            // The timespan start date is used both to trim the runs and as the first bucket date
            // for period charts.
            var startDate = GetCaseRunStartDate(widget.Timespan, runs);
            runs = GetTestRunsByTimespan(startDate, runs);

            var result = GetCaseRunAggregation(startDate, widget, runs);
            result.Id = widgetId;
            return result;
        }

        private static List<AutomationRunItemModel> GetAutomationRunItemsByProject(Guid? projectId = null)
        {
            var runs = AutomationRunItemUnitOfWork.GetRunItems();

            if (projectId.HasValue)
            {
                var projectRuns = new List<AutomationRunItemModel>();
                using (var mainSession = MainDbSession)
                {
                    var flowMetadataRepository = DBContainer.GetManager<IFlowTreeHierarchyEntityManager>(mainSession);
                    foreach (var run in runs)
                    {
                        var metadata = flowMetadataRepository.GetByMetadataId(run.FlowId).FirstOrDefault();
                    }
                }
                return projectRuns;
            }

            return runs;
        }

        private static List<AutomationRunItemModel> GetCaseRunsBySchedule(Guid? ScheduleId, List<AutomationRunItemModel> runs)
        {
            if (!ScheduleId.HasValue) return runs;
            return runs.Where(run => run.ScheduleId == ScheduleId.Value).ToList();
        }

        private static List<AutomationRunItemModel> GetTestRunsByTimespan(DateTime startDate, List<AutomationRunItemModel> runs)
            => runs.Where(run => run.FirstFrameTimeStamp >= startDate).ToList();

        /// <summary>
        /// A run is kept only when its EnvironmentId equals one of the ids in environmentIdList;
        /// the list is scanned once per run.
        /// </summary>
        private static List<AutomationRunItemModel> GetTestRunsByEnvironment(IEnumerable<AutomationRunItemModel> runs, IEnumerable<Guid> environmentIdList)
            => runs.Where(run => environmentIdList.Any(e => e.Equals(run.EnvironmentId))).ToList();

        /// <summary>
        /// All starts at the earliest run's day; Today, ThisWeek and ThisMonth start at the current
        /// local day, its Monday or the 1st of the month. Any other value leaves the default, the
        /// minimum date. The result is midnight converted to UTC.
        /// </summary>
        private static DateTime GetCaseRunStartDate(TimespanEnum timespan, IEnumerable<AutomationRunItemModel> runs)
        {
            var runsDatesArray = runs.Select(run => run.FirstFrameTimeStamp).OrderBy(timestamp => timestamp).ToList();
            var date = default(DateTimeOffset);

            switch (timespan)
            {
                case TimespanEnum.All:
                    // The list is sorted ascending, so the first element is the earliest run
                    // timestamp; GetAggregation calls this only with a non-empty list.
                    date = runsDatesArray.FirstOrDefault();
                    break;
                case TimespanEnum.Today: date = DateTime.Today; break;
                case TimespanEnum.ThisWeek: date = GetFirstDayOfWeek(DateTime.Today); break;
                // Subtracting Day-1 days gives the first of the month, e.g. the 17th minus 16 days
                // is the 1st.
                case TimespanEnum.ThisMonth: date = DateTime.Today.AddDays(1 - DateTime.Today.Day); break;
            }

            return date.Date.ToUniversalTime();
        }

        /// <summary>
        /// Weeks start on Monday: Sunday (value 0) goes back 6 days, other days go back
        /// DayOfWeek-1, e.g. Wednesday (3) goes back 2 days.
        /// </summary>
        private static DateTime GetFirstDayOfWeek(DateTime date)
        {
            if (date.DayOfWeek == DayOfWeek.Sunday)
                return date.AddDays(-6);
            return date.AddDays(1 - (int)date.DayOfWeek);
        }

        /// <summary>
        /// Builds the ascending start dates of the chart buckets. Despite the enum names, Hours
        /// gives one bucket per day, Days one per week and Weeks one per month. Minutes gives the
        /// distinct run timestamps from startDate on.
        /// </summary>
        private static List<DateTime> GetPeriods(AggregationPeriodEnum aggregate, DateTime startDate, IEnumerable<AutomationRunItemModel> runs)
        {
            var periods = new List<DateTimeOffset>();
            switch (aggregate)
            {
                case AggregationPeriodEnum.Minutes:
                    var timeWihtMinutes =
                        runs.Select(run => run.FirstFrameTimeStamp).Where(date => date >= startDate).Distinct();
                    periods.AddRange(timeWihtMinutes);
                    break;
                case AggregationPeriodEnum.Hours:
                    while (startDate <= DateTime.Today)
                    {
                        periods.Add(startDate);
                        startDate = startDate.AddDays(1);
                    }
                    break;
                case AggregationPeriodEnum.Days:
                    // A start date inside a week yields a partial first bucket, then the next
                    // Mondays follow, e.g. a Thursday start adds that Thursday, then the following
                    // Monday.
                    if (startDate.DayOfWeek != DayOfWeek.Monday)
                    {
                        periods.Add(startDate);
                        startDate = GetFirstDayOfWeek(startDate).AddDays(7);
                    }
                    while (startDate <= DateTime.Today)
                    {
                        periods.Add(startDate);
                        startDate = startDate.AddDays(7);
                    }
                    break;
                case AggregationPeriodEnum.Weeks:
                    // A start date after the 1st yields a partial first bucket, then the 1st of
                    // each following month, e.g. the 20th adds the 20th, then the 1st of next
                    // month.
                    if (startDate.Day > 1)
                    {
                        periods.Add(startDate);
                        startDate = startDate.AddDays(1 - startDate.Day).AddMonths(1);
                    }
                    while (startDate <= DateTime.Today)
                    {
                        periods.Add(startDate);
                        startDate = startDate.AddMonths(1);
                    }
                    break;
            }
            return periods.Select(it => it.DateTime).OrderBy(date => date).ToList();
        }

        private static AutomationRunDashboardAggregation GetCaseRunAggregation(DateTime startDate, WidgetFullInfo widget, List<AutomationRunItemModel> runs)
        {
            var result = new AutomationRunDashboardAggregation();
            switch (widget.AggregationType)
            {
                case AggregationTypeEnum.Status:
                    // Status mode yields one unlabeled point per status holding the total count
                    // over all filtered runs.
                    result.InconclusiveCases.Add(new ChartPoint(string.Empty, runs.Count(run => run.Status.ToAggregationStatus() == AggregationStatusEnum.Inconclusive)));
                    result.FailedCases.Add(new ChartPoint(string.Empty, runs.Count(run => run.Status.ToAggregationStatus() == AggregationStatusEnum.Failed)));
                    result.PassedCases.Add(new ChartPoint(string.Empty, runs.Count(run => run.Status.ToAggregationStatus() == AggregationStatusEnum.Passed)));
                    break;
                case AggregationTypeEnum.Time:
                    // Time mode restarts the buckets at the earliest remaining run's day, so with
                    // the All timespan no empty buckets lead the chart.
                    startDate = runs.Any() ? runs.Select(run => run.FirstFrameTimeStamp).Min().Date : startDate;
                    result = GetCaseRunAggregationByPeriod(startDate, widget, runs);
                    break;
                case AggregationTypeEnum.Test:
                    result = GetCaseRunAggregationByTest(runs);
                    break;
            }

            return result;
        }

        private static AutomationRunDashboardAggregation GetCaseRunAggregationByPeriod(DateTime startDate, WidgetFullInfo widget, IEnumerable<AutomationRunItemModel> runs)
        {
            var result = new AutomationRunDashboardAggregation();
            // Minutes returns an empty aggregation here, so the Minutes branch inside the loop is
            // never reached from this method.
            if (widget.AggregationPeriod == AggregationPeriodEnum.Minutes) return result;
            var periods = GetPeriods(widget.AggregationPeriod, startDate, runs);

            for (var i = 0; i < periods.Count; i++)
            {
                var timestamp = periods[i];
                var format = "MM.dd.yyyy";
                var periodRuns = new List<AutomationRunItemModel>();
                if (widget.AggregationPeriod == AggregationPeriodEnum.Minutes)
                {
                    format = widget.Timespan == TimespanEnum.Today ? "T" : "MM.dd.yyyy HH:mm:ss";
                    periodRuns.AddRange(runs.Where(run => run.FirstFrameTimeStamp == timestamp));
                }
                if (widget.AggregationPeriod == AggregationPeriodEnum.Hours)
                    periodRuns.AddRange(runs.Where(run => run.FirstFrameTimeStamp.Date == timestamp.Date));
                if (widget.AggregationPeriod == AggregationPeriodEnum.Days)
                {
                    // The label is the week number of the bucket's start date, counting weeks from
                    // Monday with the week holding January 1 as week 1, per the current culture's
                    // calendar.
                    var week = System.Globalization.CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(timestamp, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Monday);
                    format = $"Week {week}";
                    // A bucket runs from its start day through the day before the next bucket; the
                    // last bucket ends today, so runs dated after today are left out.
                    var periodEndDate = i + 1 >= periods.Count ? DateTime.Today : periods[i + 1].Date.AddDays(-1);
                    periodRuns.AddRange(runs.Where(run => run.FirstFrameTimeStamp.Date >= timestamp.Date && run.FirstFrameTimeStamp.Date <= periodEndDate));
                }
                if (widget.AggregationPeriod == AggregationPeriodEnum.Weeks)
                {
                    format = "Y";
                    var periodEndDate = i + 1 >= periods.Count ? DateTime.Today : periods[i + 1].Date.AddDays(-1);
                    periodRuns.AddRange(runs.Where(run => run.FirstFrameTimeStamp.Date >= timestamp.Date && run.FirstFrameTimeStamp.Date <= periodEndDate));
                }
                // Buckets with no run mapping to Failed, Passed or Inconclusive are skipped, so
                // the period series can have gaps and all four series stay the same length.
                if (periodRuns.Any(run => run.Status.ToAggregationStatus() == AggregationStatusEnum.Failed ||
                                   run.Status.ToAggregationStatus() == AggregationStatusEnum.Passed ||
                                   run.Status.ToAggregationStatus() == AggregationStatusEnum.Inconclusive))
                {
                    result.FailedCases.Add(new ChartPoint(timestamp, format, periodRuns.Count(run => run.Status.ToAggregationStatus() == AggregationStatusEnum.Failed)));
                    result.PassedCases.Add(new ChartPoint(timestamp, format, periodRuns.Count(run => run.Status.ToAggregationStatus() == AggregationStatusEnum.Passed)));
                    result.InconclusiveCases.Add(new ChartPoint(timestamp, format, periodRuns.Count(run => run.Status.ToAggregationStatus() == AggregationStatusEnum.Inconclusive)));
                    // Duration is the sum of the runs' TotalSeconds in the bucket, rounded to
                    // whole seconds, e.g. 12.4 and 30.3 give 43.
                    result.Timetaken.Add(new ChartPoint(timestamp, format, Math.Round(periodRuns.Sum(run => run.TotalSeconds))));
                }
            }

            return result;
        }

        private static AutomationRunDashboardAggregation GetCaseRunAggregationByTest(List<AutomationRunItemModel> runs)
        {
            var result = new AutomationRunDashboardAggregation();

            // An empty list gives an empty aggregation through the loop as well; this check only
            // stops null input.
            if (runs == null)
                return result;

            var testIdList = runs.Select(run => run.FlowId).Distinct();

            using (var mainSession = MainDbSession)
            {
                foreach (var item in testIdList)
                {
                    var testRuns = runs.Where(run => run.FlowId.Equals(item)).ToList();
                    // Every distinct FlowId costs one lookup; tests with no hierarchy entry are
                    // left out of the chart, though their runs are still in the list.
                    var hierarchy = DBContainer.GetManager<IFlowTreeHierarchyEntityManager>(mainSession).GetByMetadataId(item).FirstOrDefault();
                    if (hierarchy != null)
                    {
                        var name = hierarchy.Title;
                        result.FailedCases.Add(new ChartPoint(name, testRuns.Count(run => run.Status.ToAggregationStatus() == AggregationStatusEnum.Failed)));
                        result.PassedCases.Add(new ChartPoint(name, testRuns.Count(run => run.Status.ToAggregationStatus() == AggregationStatusEnum.Passed)));
                        result.InconclusiveCases.Add(new ChartPoint(name, testRuns.Count(run => run.Status.ToAggregationStatus() == AggregationStatusEnum.Inconclusive)));
                    }
                }
            }

            return result;
        }
    }
}
