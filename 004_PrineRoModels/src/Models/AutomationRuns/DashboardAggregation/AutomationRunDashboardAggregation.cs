using PrineRo.Common.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.Models.Models.AutomationRuns.DashboardAggregation
{
    /// <summary>
    /// One chart value with a label and an optional time.
    /// </summary>
    public class ChartPoint : BindableObjectBase
    {
        public ChartPoint ()
        {
        }


        public ChartPoint ( string argumentChart , double valueChart )
        {
            _argument = argumentChart;
            _value = valueChart;
        }


        public ChartPoint ( DateTime timestamp , string argumentChart , double valueChart ) : this ( argumentChart , valueChart )
        {
            _timestamp = timestamp;
        }


        public string Argument
        {
            get { return _argument; }
            set { SetValue ( ref _argument , value ); }
        }


        public double Value
        {
            get { return _value; }
            set { SetValue( ref _value, value ); }
        }


        public DateTime? Timestamp
        {
            get { return _timestamp; }
            set { SetValue ( ref _timestamp , value ); }
        }


        public string DisplayTime
        {
            // Argument doubles as the format string for the local timestamp. Example: "HH:mm"
            // gives "14:05". No timestamp gives an empty string.
            get { return Timestamp?.ToLocalTime ().ToString ( Argument ) ?? string.Empty; }
        }


        private string _argument;
        private double _value;
        private DateTime? _timestamp;
    }

    /// <summary>
    /// Dashboard series. Counts are derived from the point values.
    /// </summary>
    public sealed class AutomationRunDashboardAggregation
    {
        public AutomationRunDashboardAggregation ()
        {
            Timetaken = new List <ChartPoint> ();
            FailedCases = new List <ChartPoint> ();
            InconclusiveCases = new List <ChartPoint> ();
            PassedCases = new List <ChartPoint> ();
        }


        public List<ChartPoint> Timetaken { get; set; }

        public List<ChartPoint> FailedCases { get; set; }

        public List <ChartPoint> InconclusiveCases { get; set; }

        public List <ChartPoint> PassedCases { get; set; }

        public int FailedCasesCount
        {
            // The sum is truncated, not rounded. Example: values 2 and 3.7 give 5.
            get { return (int) FailedCases.Sum ( c => c.Value ); }
        }

        public int InconclusiveCasesCount
        {
            get { return (int) InconclusiveCases.Sum ( c => c.Value ); }
        }

        public int PassedCasesCount
        {
            get { return (int) PassedCases.Sum ( c => c.Value ); }
        }

        public int TotalCasesCount
        {
            // Timetaken is not part of the total.
            get { return FailedCasesCount + PassedCasesCount + InconclusiveCasesCount; }
        }
    }
}
