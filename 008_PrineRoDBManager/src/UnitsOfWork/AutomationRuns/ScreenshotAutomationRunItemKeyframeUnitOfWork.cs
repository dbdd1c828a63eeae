using System.Collections.Generic;
using System.Linq;

using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.Entities.Abstraction;
using PrineRo.Entities.AutomationRuns;
using PrineRo.Entities.AutomationRuns.Keyframes;

namespace PrineRo.DB.Manager.UnitsOfWork.AutomationRuns
{
    public static class ScreenshotAutomationRunItemKeyframeUnitOfWork
    {
        /// <summary>
        /// Builds the keyframe model from four reads that share one id: the screenshot row, the
        /// base item row, and both point and area markers keyed by that keyframe.
        /// </summary>
        public static ScreenshotAutomationRunItemKeyframeModel Get(System.Guid id)
        {
            return DBSessionHelper.Keyframes.Execute(session =>
            {
                var screenshotManager = DBContainer.GetManager<IEntityOfAutomationRunItemManager<ScreenshotAutomationRunItemKeyframe>>(session);
                var itemManager = DBContainer.GetManager<IEntityOfAutomationRunItemManager<AutomationRunItemKeyframe>>(session);
                var pointKeyframeMetaDataManager = DBContainer.GetManager<IKeyFrameMetadataEntityManager<PointKeyframeMetaData>>(session);
                var rectKeyframeMetaDataManager = DBContainer.GetManager<IKeyFrameMetadataEntityManager<RectKeyframeMetaData>>(session);

                var screenshotModel = screenshotManager.Get(id);
                var itemModel = itemManager.Get(id);
                // Both marker lists are cast to the shared interface so they can be merged into
                // one collection.
                var pointMetaData = pointKeyframeMetaDataManager.GetByAutomationRunKeyframeId(id).Cast<IKeyframeMetaData>();
                var rectMetaData = rectKeyframeMetaDataManager
                    .GetByAutomationRunKeyframeId(id).Cast<IKeyframeMetaData>();

                // Union also removes duplicates using the default equality of the marker objects,
                // so two markers that compare equal appear once; Concat would keep every one.
                return new ScreenshotAutomationRunItemKeyframeModel(screenshotModel, itemModel,
                    pointMetaData
                        .Union(rectMetaData)
                        .ToList());
            });
        }

        /// <summary>
        /// Writes only the screenshot entity produced by ToEntity; markers on the model are not
        /// inserted here.
        /// </summary>
        public static void Insert(ScreenshotAutomationRunItemKeyframeModel model, PrineRo.Base.DB.IDBSession session)
        {
            var keyFrameManager = DBContainer.GetManager<IEntityOfAutomationRunItemManager<ScreenshotAutomationRunItemKeyframe>>(session);
            keyFrameManager.Insert(model.ToEntity());
        }

        public static void Delete(ScreenshotAutomationRunItemKeyframeModel model, PrineRo.Base.DB.IDBSession session)
        {
            var keyFrameManager = DBContainer.GetManager<IEntityOfAutomationRunItemManager<ScreenshotAutomationRunItemKeyframe>>(session);
            keyFrameManager.Delete(model.ToEntity());
        }

        /// <summary>
        /// Returns the same model that was passed in, wrapped in a one-element list, not a reloaded
        /// copy.
        /// </summary>
        public static List<object> Update(ScreenshotAutomationRunItemKeyframeModel model, PrineRo.Base.DB.IDBSession session)
        {
            var screenshotModel = DBContainer.GetManager<IEntityOfAutomationRunItemManager<ScreenshotAutomationRunItemKeyframe>>(session);
            screenshotModel.Update(model.ToEntity());
            return new List<object> { model };
        }
    }
}
