using System;
using System.Collections.Generic;
using PrineRo.Entities.Abstraction;

namespace PrineRo.Entities.AutomationRuns
{
    public class ScreenshotAutomationRunItemKeyframeModel : AutomationRunItemKeyframeModel
    {
        public ScreenshotAutomationRunItemKeyframeModel()
        {
        }

        /// <summary>
        /// All base fields come from keyframe. Only ScreenshotId and Thumbnail are read from
        /// screenshot.
        /// </summary>
        public ScreenshotAutomationRunItemKeyframeModel(ScreenshotAutomationRunItemKeyframe screenshot, AutomationRunItemKeyframe keyframe, List<IKeyframeMetaData> metaData)
            : base(keyframe, metaData)
        {
            ScreenshotId = screenshot.ScreenshotId;
            Thumbnail = screenshot.Thumbnail;
        }

        public Guid ScreenshotId { get; set; }

        public byte[] Thumbnail { get; set; }

        /// <summary>
        /// Hides the base ToEntity rather than overriding it. A call through a base-typed reference
        /// returns a plain keyframe without the screenshot fields.
        /// </summary>
        public new ScreenshotAutomationRunItemKeyframe ToEntity()
        {
            var entity = Fill(new ScreenshotAutomationRunItemKeyframe());
            entity.ScreenshotId = ScreenshotId;
            entity.Thumbnail = Thumbnail;
            return entity;
        }
    }
}
