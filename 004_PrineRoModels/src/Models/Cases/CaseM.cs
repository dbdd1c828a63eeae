using PrineRo.Common.Abstractions;
using PrineRo.Models.Constants;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using PrineRo.Models.Helpers;
using PrineRo.Models.Models.Abstractions;

namespace PrineRo.Models.Models.Cases
{
    /// <summary>
    /// A case node in the hierarchy. The parameterless constructor leaves Flowchart null and
    /// TimeOut zero; use the timeout overload for a fresh editable case.
    /// </summary>
    public class CaseM : CaseHierarchyItemM , IProjectAsset
    {
        public CaseM ()
        {
            // New cases count as failed unless they explicitly pass.
            isFailedUnlessPassed = true;
            // DefaultValueAttribute does not initialise anything, so the constructor must set the
            // same values the attributes declare.
            VideoRecording = VideoRecordingEnum.HighQuality;
            CaseType = CaseType.Full;
        }


        public CaseM ( int defaultTimeOut ) : this ()
        {
            flowchart = new FlowchartM ();
            timeOut = defaultTimeOut;
        }


        public Guid PreviewEnvironmentId
        {
            get { return previewEnvironmentId; }
            set { SetValue ( ref previewEnvironmentId , value ); }
        }


        public FlowchartM Flowchart
        {
            get { return flowchart; }
            set { SetValue ( ref flowchart , value ); }
        }


        public DateTime LastRun
        {
            get { return lastRun; }
            set { SetValue ( ref lastRun , value ); }
        }


        public CaseStatusEnum LastStatus
        {
            get { return lastStatus; }
            set { SetValue ( ref lastStatus , value ); }
        }


        public TimeSpan RunTime
        {
            get { return runTime; }
            set { SetValue ( ref runTime , value ); }
        }


        public bool IsFailedUnlessPassed
        {
            get { return isFailedUnlessPassed; }
            set { SetValue ( ref isFailedUnlessPassed , value ); }
        }


        public int TimeOut
        {
            get { return timeOut; }
            set { SetValue ( ref timeOut , value ); }
        }


        [DefaultValue(VideoRecordingEnum.HighQuality)]
        public VideoRecordingEnum VideoRecording { get; set; }

        [DefaultValue(CaseType.Full)]
        public CaseType CaseType
        {
            get { return caseType; }
            set { SetValue ( ref caseType , value ); }
        }


        /// <summary>
        /// Returns an independent case with a new Id and both timestamps set to the given time. The
        /// flowchart is duplicated through FlowchartCopier, while the last run result, status and
        /// run time are carried over unchanged.
        /// </summary>
        public CaseM Copy ( DateTime time )
        {
            var flowchartCopier = new FlowchartCopier ();
            var copiedFlowchart = flowchartCopier.Run ( Flowchart , time );

            return new CaseM
                   {
                           Id = Guid.NewGuid () ,
                           Title = Title ,
                           Description = Description ,
                           CreatedAt = time ,
                           ModifiedAt = time ,
                           PreviewEnvironmentId = previewEnvironmentId ,
                           Flowchart = copiedFlowchart ,
                           IsFailedUnlessPassed = IsFailedUnlessPassed ,
                           TimeOut = TimeOut ,
                           VideoRecording = VideoRecording ,
                           CaseType = CaseType ,
                           RunTime = runTime ,
                           LastStatus = LastStatus ,
                           LastRun = lastRun
                   };
        }

        /// <summary>
        /// Gives the case a new identity and clears run results. Title, flowchart and settings are
        /// kept.
        /// </summary>
        public void Reset ()
        {
            Id = Guid.NewGuid ();
            LastRun = new DateTime ();
            RunTime = new TimeSpan ();
            LastStatus = CaseStatusEnum.NoStatus;
        }


        /// <summary>
        /// Fixed status and value pairs shared by every instance.
        /// </summary>
        public static IEnumerable<Tuple <CaseStatusEnum , double>> LastStatuses { get; } = new[]
                                                                                           {
                                                                                                   Tuple.Create ( CaseStatusEnum.Passed , 25d ) ,
                                                                                                   Tuple.Create ( CaseStatusEnum.Done , 10d ) ,
                                                                                                   Tuple.Create ( CaseStatusEnum.Failed , 30d ) ,
                                                                                           };


        #region Fields

        private FlowchartM flowchart;

        private int timeOut;

        private bool isFailedUnlessPassed;

        private DateTime lastRun;

        private CaseStatusEnum lastStatus;

        private TimeSpan runTime;

        private Guid previewEnvironmentId;

        private CaseType caseType;

        #endregion
    }
}
