using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.Entities.AutomationRuns;
using PrineRo.Entities.Constants;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.DB.Manager.UnitsOfWork.AutomationRuns
{
    public static class AutomationRunItemKeyframeUnitOfWork
    {
        #region query methods
        /// <summary>
        /// Loads the keyframe together with its point and rectangle markers, merged into one list.
        /// </summary>
        public static AutomationRunItemKeyframeModel Get(Guid id)
        {
            // This read opens its own keyframe session, while the write methods all use the
            // session the caller passes in.
            return DBSessionHelper.Keyframes.Execute(session =>
            {
                var automationRunItemKeyframeManager = DBContainer.GetManager<IEntityOfAutomationRunItemManager<AutomationRunItemKeyframe>>(session);
                var pointKeyframeMetaDataManager = DBContainer.GetManager<IKeyFrameMetadataEntityManager<Entities.AutomationRuns.Keyframes.PointKeyframeMetaData>>(session);
                var rectKeyFrameMetaDataManager = DBContainer.GetManager<IKeyFrameMetadataEntityManager<Entities.AutomationRuns.Keyframes.RectKeyframeMetaData>>(session);

                var runItemEntity = automationRunItemKeyframeManager.Get(id);

                var pointMetaData = pointKeyframeMetaDataManager.GetByAutomationRunKeyframeId(id);
                var rectMetaData = rectKeyFrameMetaDataManager.GetByAutomationRunKeyframeId(id);

                // Union drops duplicate markers by equality, so a marker equal to one already
                // listed appears only once in the combined list.
                return new AutomationRunItemKeyframeModel(runItemEntity, pointMetaData.Cast<Entities.Abstraction.IKeyframeMetaData>().Union(rectMetaData.Cast<Entities.Abstraction.IKeyframeMetaData>()).ToList());
            });
        }
        #endregion

        #region operation methods
        public static void Insert(AutomationRunItemKeyframeModel model, PrineRo.Base.DB.IDBSession session)
        {
            var manager = DBContainer.GetManager<IEntityOfAutomationRunItemManager<AutomationRunItemKeyframe>>(session);
            manager.Insert(model.ToEntity());
        }

        public static List<AutomationRunItemKeyframeModel> InsertMany(List<AutomationRunItemKeyframeModel> items, PrineRo.Base.DB.IDBSession session)
        {
            var entities = new List<AutomationRunItemKeyframe>(items.Count);
            var keyFrameManager = DBContainer.GetManager<IEntityOfAutomationRunItemManager<AutomationRunItemKeyframe>>(session);
            var screenshotKeyFrameManager = DBContainer.GetManager<IEntityOfAutomationRunItemManager<ScreenshotAutomationRunItemKeyframe>>(session);
            var pointKeyframeMetaDataManager = DBContainer.GetManager<IKeyFrameMetadataEntityManager<Entities.AutomationRuns.Keyframes.PointKeyframeMetaData>>(session);
            var rectKeyFrameMetaDataManager = DBContainer.GetManager<IKeyFrameMetadataEntityManager<Entities.AutomationRuns.Keyframes.RectKeyframeMetaData>>(session);

            var insertingScreenshotKeyframeEntities = new List<ScreenshotAutomationRunItemKeyframe>();
            var insertingPointKeyframeMetaDataEntities = new List<Entities.AutomationRuns.Keyframes.PointKeyframeMetaData>();
            var insertingRectKeyFrameMetaDataEntities = new List<Entities.AutomationRuns.Keyframes.RectKeyframeMetaData>();

            foreach (var item in items)
            {
                // A screenshot keyframe is written twice: to the screenshot table here, and to the
                // general keyframe table through the ToEntity call below.
                if (item is ScreenshotAutomationRunItemKeyframeModel screenshotKeyFrame)
                {
                    insertingScreenshotKeyframeEntities.Add(screenshotKeyFrame.ToEntity());
                }
                foreach (var itm in item.MetaData)
                {
                    if (itm is Entities.AutomationRuns.Keyframes.PointKeyframeMetaData pointKeyframeMetaData)
                    {
                        // The copy is bound to this keyframe's Id, so the stored marker points at
                        // its owner whatever id the original carried.
                        insertingPointKeyframeMetaDataEntities.Add(pointKeyframeMetaData.GetCopy(item.Id));
                    }
                    else if (itm is Entities.AutomationRuns.Keyframes.RectKeyframeMetaData rectKeyframeMetaData)
                    {
                        insertingRectKeyFrameMetaDataEntities.Add(rectKeyframeMetaData.GetCopy(item.Id));
                    }
                }
                // The tag is set on the model before ToEntity runs below, so the stored entity
                // carries it. An item with no markers keeps whatever UsingMetadataTypes it already
                // had.
                if (item.MetaData?.Any() == true)
                {
                    // Both kinds present gives Both. Otherwise the single kind found decides Point
                    // or Rect.
                    if (item.MetaData.Any(it => it is Entities.AutomationRuns.Keyframes.PointKeyframeMetaData) &&
                        item.MetaData.Any(it => it is Entities.AutomationRuns.Keyframes.RectKeyframeMetaData))
                    {
                        item.UsingMetadataTypes = KeyframeMetadataTypeEnum.Both;
                    }
                    else if (item.MetaData.Any(it => it is Entities.AutomationRuns.Keyframes.PointKeyframeMetaData))
                    {
                        item.UsingMetadataTypes = KeyframeMetadataTypeEnum.Point;
                    }
                    else if (item.MetaData.Any(it => it is Entities.AutomationRuns.Keyframes.RectKeyframeMetaData))
                    {
                        item.UsingMetadataTypes = KeyframeMetadataTypeEnum.Rect;
                    }
                }
                entities.Add(item.ToEntity());
            }

            // Rows are collected first and written in one batch per table, with keyframes ahead of
            // their screenshot rows and markers, all in the caller's session.
            keyFrameManager.Insert(entities);
            screenshotKeyFrameManager.Insert(insertingScreenshotKeyframeEntities);
            pointKeyframeMetaDataManager.Insert(insertingPointKeyframeMetaDataEntities);
            rectKeyFrameMetaDataManager.Insert(insertingRectKeyFrameMetaDataEntities);

            // These are the same model instances that were passed in, now carrying their
            // UsingMetadataTypes tag.
            return items;
        }

        public static void Delete(AutomationRunItemKeyframeModel model, PrineRo.Base.DB.IDBSession session)
        {
            var manager = DBContainer.GetManager<IEntityOfAutomationRunItemManager<AutomationRunItemKeyframe>>(session);
            manager.Delete(model.ToEntity());
        }

        public static void DeleteMany(IEnumerable<Guid> ids, PrineRo.Base.DB.IDBSession session)
        {
            var manager = DBContainer.GetManager<IEntityOfAutomationRunItemManager<AutomationRunItemKeyframe>>(session);
            foreach (var id in ids)
            {
                // Each id is a run item id. Every keyframe of that run item is removed, one call
                // per id. An empty sequence deletes nothing.
                manager.DeleteByRunItemIds(id);
            }
        }

        /// <summary>
        /// Only the keyframe row is updated. The model is returned wrapped in a list of objects.
        /// </summary>
        public static List<object> Update(AutomationRunItemKeyframeModel model, PrineRo.Base.DB.IDBSession session)
        {
            var automationRunItemKeyframeManager = DBContainer.GetManager<IEntityOfAutomationRunItemManager<AutomationRunItemKeyframe>>(session);

            automationRunItemKeyframeManager.Update(model.ToEntity());

            return new List<object> { model };
        }
        #endregion
    }
}
