using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using PrineRo.Common.Abstractions;
using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;

namespace PrineRo.Models.Models.AutomationRuns
{
    /// <summary>
    /// One log entry of a run, with an optional block link and metadata.
    /// </summary>
    public class AutomationRunItemKeyframeM : ModelBase
    {
        public AutomationRunItemKeyframeM ()
        {
        }


        public AutomationRunItemKeyframeM ( LevelEnum level ,
                                            string message ,
                                            CaseStatusEnum status ,
                                            TimeSpan elapsed ,
                                            DateTime timestamp ,
                                            Guid? blockId = null ,
                                            Guid? parenBlockId = null , params IKeyframeMetaData[] metaData)
        {
            Level = level;
            LogMessage = message;
            Status = status;
            Timestamp = timestamp;
            Elapsed = elapsed;
            BlockId = blockId;
            ParentBlockId = parenBlockId;
            // The params array is copied into a new list. Passing an explicit null array makes the
            // List constructor throw. The parameterless constructor leaves MetaData null.
            MetaData = new List<IKeyframeMetaData> (metaData);
        }


        public DateTime Timestamp { get; set; }


        public TimeSpan Elapsed { get; set; }


        public LevelEnum Level { get; set; }
        public CaseStatusEnum Status { get; set; }
        public Guid? BlockId { get; set; }
        public Guid? ParentBlockId { get; set; }
        public List <IKeyframeMetaData> MetaData { get; set; }


        public string LogMessage
        {
            // Never returns null, so the length and Contains checks below are safe on unset
            // messages.
            get { return logMessage ?? string.Empty; }
            set
            {
                if ( !SetValue ( ref logMessage , value ) )
                    return;

                // These derived properties depend on LogMessage, so bindings must be told they
                // changed too.
                OnPropertyChanged ( "DisplayedLogMessage" );
                OnPropertyChanged ( "IsLongLogMessage" );
            }
        }


        public bool IsExpanded
        {
            get { return isExpanded; }
            set
            {
                if ( SetValue ( ref isExpanded , value ) )
                    OnPropertyChanged ( "DisplayedLogMessage" );
            }
        }


        [JsonIgnore]
        public bool IsSelected { get; set; }


        [JsonIgnore]
        public bool IsLongLogMessage
        {
            // Strictly greater than the threshold: a 500-character message is not long, but 501
            // is.
            get { return LogMessage.Length > LogLengthThreshold; }
        }


        [JsonIgnore]
        public bool IsTokenizedMessage
        {
            get
            {
                return LogMessage.Contains ( "%%" ) ||
                       LogMessage.Contains ( "@@" ) ||
                       LogMessage.Contains ( "##" );
            }
        }


        [JsonIgnore]
        public string DisplayedLogMessage
        {
            // Collapsed long messages show only the first 500 characters. Example: a 620-character
            // message shows 500 until IsExpanded is set.
            get { return IsLongLogMessage && !IsExpanded ? LogMessage.Substring ( 0 , LogLengthThreshold ) : LogMessage; }
        }


        [JsonIgnore]
        public virtual bool IsScreenshotMessage => false;

        /// <summary>
        /// A single shared instance. Anything set on it is seen by every user.
        /// </summary>
        public static readonly AutomationRunItemKeyframeM Empty = new AutomationRunItemKeyframeM ();


        public override string ToString ()
        {
            return
                    $"keyframe: {Level}; {LogMessage}; {Status}; {Timestamp}; {Elapsed}; {BlockId}";
        }


        private const int LogLengthThreshold = 500;
        private string logMessage;
        private bool isExpanded;
    }
}
