using System;
using System.Drawing;
using System.Linq;

using PrineRo.Common.Extensions;
using Calvanix.Models.Models;

using PrineRo.Entities;
using PrineRo.Entities.AutomationRuns;
using PrineRo.Entities.AutomationRuns.Keyframes;
using PrineRo.Entities.BusinessEntities;
using PrineRo.Models;
using PrineRo.Models.Models.AutomationRuns;
using PrineRo.Models.Models.AutomationRuns.Keyframes;
using PrineRo.Models.Models.Assets;

using Newtonsoft.Json.Linq;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.AutomationRuns
{
    
    internal static class AutomationRunsMapper
    {
        /// <summary>
        /// Builds the run record from a run item, so every item of one run yields the same run data
        /// keyed by AutomationRunId.
        /// </summary>
        public static AutomationRunModel MapRun(AutomationRunItemM model)
        {
            return new AutomationRunModel
            {
                Id = model.AutomationRunId,
                ScheduleId = model.ScheduleId,
                CreatedAt = model.CreatedAt.UtcDateTimeAsUtcOffset(),
                RunType = model.RunType
            };
        }

        public static AutomationRunItemModel MapRunItem(AutomationRunItemM model, JToken jsonFlowchart)
        {
            // Computed once so FirstFrameTimeStamp and the Ticks stored in Timestamp always
            // describe the same instant.
            var timestamp = model.FirstFrameTimeStamp.UtcDateTimeAsUtcOffset();

            return new AutomationRunItemModel
            {
                Id = model.Id,
                ScheduleId = model.ScheduleId,
                EnvironmentId = model.Environment.Id,
                Status = model.Status,
                AutomationRunId = model.AutomationRunId,
                Elapsed = model.Elapsed,
                FirstFrameTimeStamp = timestamp,
                Timestamp = timestamp.Ticks,
                FlowId = model.Case.Id,
                ResolutionHeight = model.Resolution.Height,
                ResolutionWidth = model.Resolution.Width,
                Resolution = new Size(model.Resolution.Width, model.Resolution.Height),
            };
        }

        public static AutomationRunItemKeyframeModel MapKeyframe(Guid automationRunItemId, AutomationRunItemKeyframeM model)
        {
            // Screenshot keyframes get the subtype so ScreenshotId and Thumbnail are carried over;
            // every other keyframe falls back to the base model and loses any subtype fields.
            if (model is ScreenshotAutomationRunItemKeyframeM isModel)
            {
                return new ScreenshotAutomationRunItemKeyframeModel
                {
                    Id = model.Id,
                    Elapsed = model.Elapsed,
                    Status = model.Status,
                    AutomationRunItemId = automationRunItemId,
                    BlockId = model.BlockId,
                    ParentBlockId = model.ParentBlockId,
                    Level = model.Level,
                    
                    Timestamp = new DapperDateTimeOffset(model.Timestamp.UtcDateTimeAsUtcOffset()),
                    LogMessage = model.LogMessage,
                    MetaData = model.MetaData?.Select(MapMetaData).Where(b => b != null).ToList(),
                    ScreenshotId = isModel.ScreenshotId,
                    Thumbnail = isModel.Thumbnail,
                };
            }

            return new AutomationRunItemKeyframeModel
            {
                Id = model.Id,
                Elapsed = model.Elapsed,
                Status = model.Status,
                AutomationRunItemId = automationRunItemId,
                BlockId = model.BlockId,
                ParentBlockId = model.ParentBlockId,
                Level = model.Level,

                Timestamp = new DapperDateTimeOffset(model.Timestamp.UtcDateTimeAsUtcOffset()),
                LogMessage = model.LogMessage,
                MetaData = model.MetaData?.Select(MapMetaData).Where(b => b != null).ToList()
            };
        }

        /// <summary>
        /// Converts model metadata to entity metadata; unknown metadata kinds yield null and are
        /// filtered out by the callers, so they are dropped rather than failing the keyframe.
        /// </summary>
        private static PrineRo.Entities.Abstraction.IKeyframeMetaData MapMetaData(PrineRo.Models.Models.Abstractions.IKeyframeMetaData data)
        {
            switch (data)
            {
                case PrineRo.Models.Models.AutomationRuns.KeyframeMetaData.PointKeyframeMetaData pdata:
                    return new PrineRo.Entities.AutomationRuns.Keyframes.PointKeyframeMetaData(pdata.Point, pdata.Type);

                case PrineRo.Models.Models.AutomationRuns.KeyframeMetaData.RectKeyframeMetaData rdata:
                    // The rectangle is copied field by field into a CustomRectangle because the
                    // entity uses that type instead of the source rectangle type.
                    var rect = rdata.Rect;

                    return new PrineRo.Entities.AutomationRuns.Keyframes.RectKeyframeMetaData(
                        new Calvanix.Models.Models.CustomRectangle(rect.X, rect.Y, rect.Width, rect.Height),
                        rdata.MetaDataType);

                default: return null;
            }
        }

        /// <summary>
        /// Returns null, not an empty list, when the item or its Keyframes is null.
        /// </summary>
        public static System.Collections.Generic.List<AutomationRunItemKeyframeModel> MapKeyframes(AutomationRunItemM model)
            => model?.Keyframes?.Select(b => MapKeyframe(model.Id, b)).ToList();
    }
}
