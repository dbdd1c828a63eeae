using PrineRo.Models.Constants;
using System;
using PrineRo.Models.Models.Abstractions;

namespace PrineRo.Models.Models.AutomationRuns.Keyframes
{
    /// <summary>
    /// Keyframe that also refers to a stored screenshot and carries a thumbnail.
    /// </summary>
    public class ScreenshotAutomationRunItemKeyframeM : AutomationRunItemKeyframeM
    {
        /// <summary>
        /// Private, so outside code can only create instances with a screenshot id.
        /// </summary>
        private ScreenshotAutomationRunItemKeyframeM ()
        {
        }


        public ScreenshotAutomationRunItemKeyframeM ( LevelEnum level ,
                                                      string message ,
                                                      CaseStatusEnum status ,
                                                      TimeSpan elapsed ,
                                                      DateTime timestamp ,
                                                      Guid screenshotId ,
                                                      byte[] thumbnail ,
                                                      Guid? blockId = null ,
                                                      Guid? parenBlockId = null, params IKeyframeMetaData[] metaData)
                : base ( level , message , status , elapsed , timestamp , blockId , parenBlockId, metaData)
        {
            ScreenshotId = screenshotId;
            // The array reference is kept as given, so later changes to the caller's array show
            // here.
            Thumbnail = thumbnail;
        }


        public Guid ScreenshotId { get; set; }


        public byte[] Thumbnail { get; set; }


        /// <summary>
        /// Lets callers tell screenshot entries apart without type checks.
        /// </summary>
        public override bool IsScreenshotMessage => true;
    }
}
