using PrineRo.Common.Extensions;
using PrineRo.Models.Constants;
using PrineRo.Models.Models.Assets;
using PrineRo.Models.Models.Cases;
using PrineRo.Models.Models.Environments;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace PrineRo.Models.Models.AutomationRuns
{
    /// <summary>
    /// One case executed on one environment within a run, plus its keyframes.
    /// </summary>
    public sealed class AutomationRunItemM : AssetM
    {
        public AutomationRunItemM ()
        {
            Keyframes = new List <AutomationRunItemKeyframeM> ();
        }


        public AutomationRunItemM ( Guid projectId ,
                                    Guid id ,
                                    Guid automationRunId ,
                                    RunTypeEnum runType ,
                                    CaseM @case ,
                                    EnvironmentM environment ,
                                    CaseStatusEnum status ,
                                    List <AutomationRunItemKeyframeM> keyframes ,
                                    Size resolution )
        {
            Id = id;
            ProjectId = projectId;
            AutomationRunId = automationRunId;
            RunType = runType;
            Case = @case;
            Environment = environment;
            // A null keyframe list is replaced so the timestamp and elapsed helpers can rely on a
            // list.
            Keyframes = keyframes ?? new List <AutomationRunItemKeyframeM> ();
            Status = status;
            Resolution = resolution;
        }


        public CaseStatusEnum Status { get; set; }
        public CaseM Case { get; set; }
        public EnvironmentM Environment { get; set; }
        public VariationM VariationM { get; set; }
        public Guid AutomationRunId { get; set; }
        public List <AutomationRunItemKeyframeM> Keyframes { get; set; }
        public Size Resolution { get; set; }
        public Guid ScheduleId { get; set; }
        public string ScheduleTitle { get; set; }
        public Guid ProjectId { get; set; }
        public RunTypeEnum RunType { get; set; }

        /// <summary>
        /// Uses list order, not sorting: first and last entries as stored. An empty list gives
        /// DateTime.MinValue.
        /// </summary>
        public DateTime FirstFrameTimeStamp => Keyframes?.FirstOrDefault()?.Timestamp ?? DateTime.MinValue;

        public DateTime LastFrameTimeStamp => Keyframes?.LastOrDefault()?.Timestamp ?? DateTime.MinValue;

        /// <summary>
        /// Taken from the last keyframe's own Elapsed rather than a timestamp difference. Zero when
        /// there are no keyframes.
        /// </summary>
        public TimeSpan Elapsed => LastKeyframe?.Elapsed ?? TimeSpan.Zero;

        public double TotalSeconds => Elapsed.TotalSeconds;

        /// <summary>
        /// Summary constructors dereference Case and Environment, so items failing this check must
        /// not be summarised.
        /// </summary>
        public bool IsValid()
        {
            return Case != null && Environment != null;
        }

        [JsonIgnore] private AutomationRunItemKeyframeM LastKeyframe => Keyframes?.LastOrDefault();
    }
}
