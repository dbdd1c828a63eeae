using System;
using System.Linq;
using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.AutomationRuns;
using PrineRo.Models.Models.AutomationRuns.Keyframes;

namespace PrineRo.Models.BusinessModels.Keyframes
{
    /// <seealso cref="AutomationRunItemKeyframeBM" />
    public sealed class ScreenshotAutomationRunItemKeyframeBusinessModel : AutomationRunItemKeyframeBM
    {
        /// <summary> Initializes a new instance of the <see cref="ScreenshotAutomationRunItemKeyframeBusinessModel"/> class.</summary>
        /// <param name="automationRunItemId">The automation run item identifier.</param>
        /// <param name="model">The model.</param>
        public ScreenshotAutomationRunItemKeyframeBusinessModel(Guid automationRunItemId, ScreenshotAutomationRunItemKeyframeM model)
            : base(automationRunItemId, model)
        {
            // The thumbnail array is shared with the data model, not copied. Changes to one are
            // visible in the other.
            this.ScreenshotId = model.ScreenshotId;
            this.Thumbnail = model.Thumbnail;
        }

        /// <summary> Initializes a new instance of the <see cref="ScreenshotAutomationRunItemKeyframeBusinessModel"/> class.</summary>
        /// <param name="automationRunItemId">The automation run item identifier.</param>
        /// <param name="level">Level of message.</param>
        /// <param name="timeStamp">The time stamp of event.</param>
        /// <param name="message">Trace message.</param>
        /// <param name="status">Keyframe status.</param>
        /// <param name="elapsed">Elapsed time since start.</param>
        /// <param name="screenshotId">The screenshot identifier.</param>
        /// <param name="thumbnail">The thumbnail.</param>
        /// <param name="blockId">The building block identifier.</param>
        /// <param name="parentBlockId">The automation path identifier.</param>
        /// <param name="metaData">Key frame metadata.</param>
        public ScreenshotAutomationRunItemKeyframeBusinessModel(Guid automationRunItemId, LevelEnum level, DateTime timeStamp, CaseStatusEnum status, string message, TimeSpan elapsed, Guid screenshotId, byte[] thumbnail, Guid? blockId = null, Guid? parentBlockId = null, params IKeyframeMetaData[] metaData)
            : base(automationRunItemId, level, timeStamp, status, message, elapsed, blockId, parentBlockId, metaData)
        {
            // The thumbnail reference is stored as given and may be null. Nothing here checks it.
            this.ScreenshotId = screenshotId;
            this.Thumbnail = thumbnail;
        }

        /// <summary> Gets the screenshot.</summary>
        /// <value> The identifier.</value>
        public Guid ScreenshotId { get; }

        /// <summary> Gets the thumbnail.</summary>
        /// <value> The thumbnail.</value>
        public byte[] Thumbnail { get; }

        /// <summary> Converts to a data model.</summary>
        /// <returns> An AutomationRunItemKeyframeM.</returns>
        public override AutomationRunItemKeyframeM ToAutomationRunItemKeyframeM()
        {
            // The run item id is not passed. The data model is built from the keyframe's own
            // fields only.
            return new ScreenshotAutomationRunItemKeyframeM(
                this.Level,
                this.Message,
                this.Status,
                this.Elapsed,
                this.Timestamp,
                this.ScreenshotId,
                this.Thumbnail,
                this.BlockId,
                this.ParentBlockId,
                this.MetaData.ToArray());
        }
    }
}
