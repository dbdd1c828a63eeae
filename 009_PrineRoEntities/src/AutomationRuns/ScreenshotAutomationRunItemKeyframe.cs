using System;

namespace PrineRo.Entities.AutomationRuns
{
    /// <summary>
    /// The screenshot part of a keyframe; only the fields added here are stored in its own table.
    /// </summary>
    public class ScreenshotAutomationRunItemKeyframe : AutomationRunItemKeyframe
    {
        public Guid ScreenshotId { get; set; }

        public byte[] Thumbnail { get; set; }
    }
}
