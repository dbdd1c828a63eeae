using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PrineRo.AutomationStudio.Common.ExportImport;
using PrineRo.Base.DB;
using PrineRo.Common.Extensions;
using PrineRo.Common.Global.Logging;
using PrineRo.DB.Manager;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers;
using PrineRo.DB.Manager.UnitsOfWork;
using PrineRo.Entities;
using PrineRo.Entities.Audit;
using PrineRo.Entities.Collection;
using PrineRo.Entities.DataFiles;
using PrineRo.Entities.Enums;
using PrineRo.Entities.Images;
using PrineRo.Entities.RevisionHistory;
using PrineRo.Entities.UIElements.Desktop;
using PrineRo.Entities.UIElements.Web;
using PrineRo.Entities.CustomBlocks;
using PrineRo.Entities.Cases;
using PrineRo.AutomationStudio.Common.Extensions;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Projects
{
    class ProjectImportQueue
    {
        private static readonly ILog Logger = AppLogger.GetForCurrentClass();

        /// <summary>
        /// These three maps are static, so they pair flowcharts with their flow or subflow info
        /// across every instance and every batch, not just within one import. A flowchart and its
        /// info may arrive in different batches in either order; whichever comes first waits here
        /// until its partner arrives.
        /// </summary>
        private static Dictionary<Guid, SubFlowInfo> FlowchartIdSubflowMap = new Dictionary<Guid, SubFlowInfo>();
        private static Dictionary<Guid, FlowInfo> FlowchartIdFlowMap = new Dictionary<Guid, FlowInfo>();
        private static Dictionary<Guid, Flowchart> FlowchartIdFlowchartMap = new Dictionary<Guid, Flowchart>();

        private readonly ConcurrentQueue<FlowTreeHierarchyItem> FlowTreeHierarchyItemQueue;
        private readonly ConcurrentQueue<HierarchyItemMetadata> HierarchyItemMetadataQueue;
        private readonly ConcurrentQueue<FlowTreeHierarchyItemSortOrder> FlowTreeHierarchyItemSortOrderQueue;
        private readonly ConcurrentQueue<WebElementInfo> WebElementInfoQueue;
        private readonly ConcurrentQueue<DesktopElementInfo> DesktopElementInfoQueue;
        private readonly ConcurrentQueue<DataFileInfo> DataFileInfoQueue;
        private readonly ConcurrentQueue<SubFlowInfo> SubFlowInfoQueue;
        private readonly ConcurrentQueue<FlowInfo> FlowInfoQueue;
        private readonly ConcurrentQueue<InteractiveImageInfo> InteractiveImageInfoQueue;
        private readonly ConcurrentQueue<ImageCollectionNestingItem> ImageCollectionNestingItemQueue;
        private readonly ConcurrentQueue<ImageCollectionInfo> ImageCollectionInfoQueue;
        private readonly ConcurrentQueue<Flowchart> FlowchartQueue;

        private readonly ConcurrentQueue<OriginalImageSource> OriginalImageSourceQueue;
        private readonly ConcurrentQueue<PreviewImageSource> PreviewImageSourceQueue;
        private readonly ConcurrentQueue<DataFileSource> DataFileSourceQueue;
        private readonly Dictionary<ICollection, Action<int, IDBMigrationWorkContext>> queuesMainDB;
        private readonly Dictionary<ICollection, Action<int, IDBMigrationWorkContext>> queuesMediaDB;
        public long StartTimestamp { get; }

        public ProjectImportQueue()
        {
            // One timestamp per instance, so every revision written by this import carries the
            // same time.
            StartTimestamp = DateTime.UtcNow.Ticks;
            this.FlowTreeHierarchyItemQueue = new ConcurrentQueue<FlowTreeHierarchyItem>();
            this.HierarchyItemMetadataQueue = new ConcurrentQueue<HierarchyItemMetadata>();
            FlowTreeHierarchyItemSortOrderQueue = new ConcurrentQueue<FlowTreeHierarchyItemSortOrder>();
            WebElementInfoQueue = new ConcurrentQueue<WebElementInfo>();
            DesktopElementInfoQueue = new ConcurrentQueue<DesktopElementInfo>();
            DataFileInfoQueue = new ConcurrentQueue<DataFileInfo>();
            SubFlowInfoQueue = new ConcurrentQueue<SubFlowInfo>();
            FlowInfoQueue = new ConcurrentQueue<FlowInfo>();
            InteractiveImageInfoQueue = new ConcurrentQueue<InteractiveImageInfo>();
            ImageCollectionNestingItemQueue = new ConcurrentQueue<ImageCollectionNestingItem>();
            ImageCollectionInfoQueue = new ConcurrentQueue<ImageCollectionInfo>();
            FlowchartQueue = new ConcurrentQueue<Flowchart>();

            OriginalImageSourceQueue = new ConcurrentQueue<OriginalImageSource>();
            PreviewImageSourceQueue = new ConcurrentQueue<PreviewImageSource>();
            DataFileSourceQueue = new ConcurrentQueue<DataFileSource>();

            // Keys are the queue instances themselves, compared by reference, and each value
            // writes a batch of the given size from that queue. A queue missing from this map is
            // never written by InsertIntoMainDB and never counted by IsEmpty.
            queuesMainDB = new Dictionary<ICollection, Action<int, IDBMigrationWorkContext>>
            { 
                { Hierarchy.Queue, Hierarchy.InsertAsync },
                { Metadata.Queue, Metadata.InsertAsync },
                { WebElementInfo.Queue, WebElementInfo.InsertAsync },
                { DataFileInfo.Queue, DataFileInfo.InsertAsync },
                { SubFlowInfo.Queue, SubFlowInfo.InsertAsync },
                { FlowInfo.Queue, FlowInfo.InsertAsync },
                { DesktopElementInfo.Queue, DesktopElementInfo.InsertAsync },
                { InteractiveImageInfo.Queue, InteractiveImageInfo.InsertAsync },
                { ImageCollectionNestingItem.Queue, ImageCollectionNestingItem.InsertAsync },
                { ImageCollectionInfo.Queue, ImageCollectionInfo.InsertAsync },
                { Flowchart.Queue, Flowchart.InsertAsync },
                { SortOrder.Queue, SortOrder.InsertAsync },
            };

            // Media queues carry the sources; they are kept apart so they are written through the
            // media session.
            queuesMediaDB = new Dictionary<ICollection, Action<int, IDBMigrationWorkContext>>
            {
                { OriginalImageSource.Queue, OriginalImageSource.InsertAsync },
                { PreviewImageSource.Queue, PreviewImageSource.InsertAsync },
                { DataFileSource.Queue, DataFileSource.InsertAsync },
            };
        }

        /// <summary>
        /// Each access builds a new tuple, but the queue is always the same field, so the instance
        /// can serve as the dictionary key in the constructor. The insert lambda reads the property
        /// again only to reach that same queue.
        /// </summary>
        public (ConcurrentQueue<FlowTreeHierarchyItem> Queue, Action<int, IDBMigrationWorkContext> InsertAsync) Hierarchy => (FlowTreeHierarchyItemQueue, (count, context) => InsertQueueToMainDB(Hierarchy.Queue, count, context));
        public (ConcurrentQueue<HierarchyItemMetadata> Queue, Action<int, IDBMigrationWorkContext> InsertAsync) Metadata => (HierarchyItemMetadataQueue, (count, context) => InsertQueueToMainDB(Metadata.Queue, count, context));
        public (ConcurrentQueue<WebElementInfo> Queue, Action<int, IDBMigrationWorkContext> InsertAsync) WebElementInfo => (WebElementInfoQueue, (count, context) => InsertQueueToMainDB(WebElementInfo.Queue, count, context));
        public (ConcurrentQueue<DataFileInfo> Queue, Action<int, IDBMigrationWorkContext> InsertAsync) DataFileInfo => (DataFileInfoQueue, (count, context) => InsertQueueToMainDB(DataFileInfo.Queue, count, context));
        public (ConcurrentQueue<SubFlowInfo> Queue, Action<int, IDBMigrationWorkContext> InsertAsync) SubFlowInfo => (SubFlowInfoQueue, (count, context) => InsertQueueToMainDB(SubFlowInfo.Queue, count, context));
        public (ConcurrentQueue<FlowInfo> Queue, Action<int, IDBMigrationWorkContext> InsertAsync) FlowInfo => (FlowInfoQueue, (count, context) => InsertQueueToMainDB(FlowInfo.Queue, count, context));
        public (ConcurrentQueue<DesktopElementInfo> Queue, Action<int, IDBMigrationWorkContext> InsertAsync) DesktopElementInfo => (DesktopElementInfoQueue, (count, context) => InsertQueueToMainDB(DesktopElementInfo.Queue, count, context));
        public (ConcurrentQueue<InteractiveImageInfo> Queue, Action<int, IDBMigrationWorkContext> InsertAsync) InteractiveImageInfo => (InteractiveImageInfoQueue, (count, context) => InsertQueueToMainDB(InteractiveImageInfo.Queue, count, context));
        public (ConcurrentQueue<ImageCollectionNestingItem> Queue, Action<int, IDBMigrationWorkContext> InsertAsync) ImageCollectionNestingItem => (ImageCollectionNestingItemQueue, (count, context) => InsertQueueToMainDB(ImageCollectionNestingItem.Queue, count, context));
        public (ConcurrentQueue<ImageCollectionInfo> Queue, Action<int, IDBMigrationWorkContext> InsertAsync) ImageCollectionInfo => (ImageCollectionInfoQueue, (count, context) => InsertQueueToMainDB(ImageCollectionInfo.Queue, count, context));
        public (ConcurrentQueue<Flowchart> Queue, Action<int, IDBMigrationWorkContext> InsertAsync) Flowchart => (FlowchartQueue, (count, context) => InsertQueueToMainDB(Flowchart.Queue, count, context));
        public (ConcurrentQueue<FlowTreeHierarchyItemSortOrder> Queue, Action<int, IDBMigrationWorkContext> InsertAsync) SortOrder => (FlowTreeHierarchyItemSortOrderQueue, (count, context) => InsertQueueToMainDB(SortOrder.Queue, count, context));

        public (ConcurrentQueue<OriginalImageSource> Queue, Action<int, IDBMigrationWorkContext> InsertAsync) OriginalImageSource => (OriginalImageSourceQueue, (count, context) => InsertQueueToMediaDB(OriginalImageSource.Queue, count, context));
        public (ConcurrentQueue<PreviewImageSource> Queue, Action<int, IDBMigrationWorkContext> InsertAsync) PreviewImageSource => (PreviewImageSourceQueue, (count, context) => InsertQueueToMediaDB(PreviewImageSource.Queue, count, context));
        public (ConcurrentQueue<DataFileSource> Queue, Action<int, IDBMigrationWorkContext> InsertAsync) DataFileSource => (DataFileSourceQueue, (count, context) => InsertQueueToMediaDB(DataFileSource.Queue, count, context));

        /// <summary>
        /// True only when all main and media queues are empty at the moment of the check; queues
        /// filled concurrently can make it stale at once.
        /// </summary>
        public bool IsEmpty => !queuesMainDB.Any(b => b.Key.Count > 0) && !queuesMediaDB.Any(b => b.Key.Count > 0);

        public bool InsertIntoMainDB(IDBMigrationWorkContext context)
        {
            return InsertQueueToDB(queuesMainDB, context, StartTimestamp);
        }
        public bool InsertIntoMediaDB(IDBMigrationWorkContext context)
        {
            return InsertQueueToDB(queuesMediaDB, context, StartTimestamp);
        }

        /// <summary>
        /// Picks the single largest queue of the given set and writes only that one; ties keep the
        /// earlier entry because the test is strictly greater. For example, counts 5, 12 and 12
        /// select the first queue with 12 and pass 12 as the batch size. Returns false only when
        /// every queue is empty, which callers can use to stop looping.
        /// </summary>
        private bool InsertQueueToDB(Dictionary<ICollection, Action<int, IDBMigrationWorkContext>> queues, IDBMigrationWorkContext context, long timeStamp)
        {
            var count = 0;
            var largeQueue = new KeyValuePair<ICollection, Action<int, IDBMigrationWorkContext>>();
            foreach (var queuesKeyValuePair in queues)
            {
                var queueCount = queuesKeyValuePair.Key.Count;
                if (queueCount <= count)
                {
                    continue;
                }
                count = queueCount;
                largeQueue = queuesKeyValuePair;
            }

            if (largeQueue.Key != null)
            {
                largeQueue.Value.Invoke(count, context);
                return true;
            }

            return false;
        }

        private void InsertQueueToMainDB<T>(ConcurrentQueue<T> queue, int count, IDBMigrationWorkContext context) where T : IBaseAsset, new()
        {
            InsertQueueToDB(queue, count, assets => DBSessionHelper.Main.ExecuteSafe(s =>
            {
                var c = DBMigrationWorkContext.Create(s, context?.RevisionSession);
                Insert(assets, c, StartTimestamp);
            }, e => Logger.Error(e, string.Format("Could not import {0}", typeof(T)))), context);
        }

        private void InsertQueueToMediaDB<T>(ConcurrentQueue<T> queue, int count, IDBMigrationWorkContext context) where T : IBaseAsset, new()
        {
            InsertQueueToDB(queue, count, assets => DBSessionHelper.Media.ExecuteSafe(s =>
            {
                var c = DBMigrationWorkContext.Create(s, context?.RevisionSession);
                Insert(assets, c, StartTimestamp);
            }, e => Logger.Error(e, string.Format("Could not import {0}", typeof(T)))), context);
        }

        /// <summary>
        /// With a caller context the batch joins the caller's session and revision session; without
        /// one, each batch opens its own main or media session through the given insert action.
        /// </summary>
        private void InsertQueueToDB<T>(ConcurrentQueue<T> queue, int count, Action<List<T>> insert, IDBMigrationWorkContext context) where T : IBaseAsset, new()
        {
            var assets = GetAssets(queue, count);

            if (context == null)
            {
                insert(assets);
                return;
            }

            Insert(assets, context, StartTimestamp);
        }

        /// <summary>
        /// Takes at most count items. If other consumers drain the queue meanwhile, the list is
        /// shorter, and items enqueued later wait for the next call.
        /// </summary>
        private static List<T> GetAssets<T>(ConcurrentQueue<T> queue, int count) where T : IBaseAsset, new()
        {
            var assets = new List<T>();

            for (var i = 0; i < count; i++)
            {
                if (queue.TryDequeue(out var asset))
                {
                    assets.Add(asset);
                }
            }

            return assets;
        }

        /// <summary>
        /// Order matters: assets are inserted first so the revision step can read them back through
        /// the same session, then audit entries are written, and the main session is committed
        /// last. Any exception rolls back the main session and logs the batch by its old source
        /// ids. The revision history uses its own session and commits or rolls back on its own, so
        /// it can stay committed even when the main session rolls back.
        /// </summary>
        private static void Insert<T>(List<T> assets, IDBMigrationWorkContext context, long timeStamp) where T : IBaseAsset, new()
        {
            try
            {
                UnitOfWorkFactory.Insert(context, assets);
                InsertRevisionHistory(context, assets, timeStamp);
                InsertAuditLog(context);
                context.DBSession?.Commit();
            }
            catch (Exception e)
            {
                context.DBSession?.Rollback();
                var sourceIdsString = GetSourceIdsString(assets);
                Logger.Error(e, $"Could not import {typeof(T)} ids: {sourceIdsString}");
            }
        }

        private static void InsertAuditLog(IDBWorkContext context)
        {
            if (context.AuditLogItems != null && context.AuditLogItems.Any())
            {
                PrineRo.DB.Manager.UnitsOfWork.AuditLogItemsUnitOfWork.Insert(
                    AddMigrationDetailsToAuditLog(
                        context.AuditLogItems.ToList()));
                // Clearing keeps a context that is reused for the next batch from writing the same
                // audit entries again.
                context.AuditLogItems.Clear();
            }
        }

        private static List<AuditLogItem> AddMigrationDetailsToAuditLog(List<AuditLogItem> logItems, string migrationDetail = "Migrated")
        {
            foreach (var logItem in logItems)
            {
                // Every audit entry of a batch gets the same detail text, replacing whatever
                // detail the entry carried.
                logItem.Details = migrationDetail;
            }
            return logItems;
        }

        /// <summary>
        /// Maps each new id back to its source id through the first id manager that knows it. Ids
        /// no manager knows are dropped, so the result can be empty even for a non-empty batch.
        /// </summary>
        private static object GetSourceIdsString<T>(List<T> assets) where T : IBaseAsset, new()
        {
            if (assets == null || assets.Count == 0)
            {
                return string.Empty;
            }

            var sourceIds = assets.Select(b =>
            {
                foreach (var idManager in ReassignIdsManager.GetManagers())
                {
                    var oldId = idManager.TryGetOldId(b.Id);
                    if (oldId.isGet)
                    {
                        return oldId.oldId.ToString();
                    }
                }

                return string.Empty;
            }).Where(b => b.NotIsNullOrWhiteSpace()).ToList();

            // Two found ids a and b give "a, b".
            return sourceIds.Count > 0 ? sourceIds.Aggregate((p, t) => p + ", " + t) : string.Empty;
        }

        public List<object> GetAssetsMainDB()
        {
            return GetAssets(queuesMainDB);
        }
        public List<object> GetAssetsMediaDB()
        {
            return GetAssets(queuesMediaDB);
        }

        /// <summary>
        /// Drains every known queue of the given set and returns its items without writing them.
        /// The switch is needed because the keys are typed only as ICollection.
        /// </summary>
        public List<object> GetAssets(Dictionary<ICollection, Action<int, IDBMigrationWorkContext>> queues)
        {
            var assets = new List<object>();
            foreach (var queuesKeyValuePair in queues)
            {
                switch (queuesKeyValuePair.Key)
                {
                    case ConcurrentQueue<FlowTreeHierarchyItem> flowTreeHierarchyItemQueueC:
                        assets.AddRange(GetAssets(flowTreeHierarchyItemQueueC, flowTreeHierarchyItemQueueC.Count));
                        break;
                    case ConcurrentQueue<HierarchyItemMetadata> hierarchyItemMetadataQueueC:
                        assets.AddRange(GetAssets(hierarchyItemMetadataQueueC, hierarchyItemMetadataQueueC.Count));
                        break;
                    case ConcurrentQueue<FlowTreeHierarchyItemSortOrder> flowTreeHierarchyItemSortOrderQueueC:
                        assets.AddRange(GetAssets(flowTreeHierarchyItemSortOrderQueueC, flowTreeHierarchyItemSortOrderQueueC.Count));
                        break;
                    case ConcurrentQueue<DesktopElementInfo> desktopElementInfoQueueC:
                        assets.AddRange(GetAssets(desktopElementInfoQueueC, desktopElementInfoQueueC.Count));
                        break;
                    case ConcurrentQueue<WebElementInfo> webElementInfoQueueC:
                        assets.AddRange(GetAssets(webElementInfoQueueC, webElementInfoQueueC.Count));
                        break;
                    case ConcurrentQueue<DataFileInfo> dataFileInfoQueueC:
                        assets.AddRange(GetAssets(dataFileInfoQueueC, dataFileInfoQueueC.Count));
                        break;
                    case ConcurrentQueue<InteractiveImageInfo> interactiveImageInfoQueueC:
                        assets.AddRange(GetAssets(interactiveImageInfoQueueC, interactiveImageInfoQueueC.Count));
                        break;
                    case ConcurrentQueue<ImageCollectionInfo> imageCollectionInfoQueueC:
                        assets.AddRange(GetAssets(imageCollectionInfoQueueC, imageCollectionInfoQueueC.Count));
                        break;
                    case ConcurrentQueue<ImageCollectionNestingItem> imageCollectionNestingItemQueueC:
                        assets.AddRange(GetAssets(imageCollectionNestingItemQueueC, imageCollectionNestingItemQueueC.Count));
                        break;
                    case ConcurrentQueue<Flowchart> flowchartQueueC:
                        assets.AddRange(GetAssets(flowchartQueueC, flowchartQueueC.Count));
                        break;
                    case ConcurrentQueue<FlowInfo> flowInfoQueueC:
                        assets.AddRange(GetAssets(flowInfoQueueC, flowInfoQueueC.Count));
                        break;
                    case ConcurrentQueue<SubFlowInfo> subFlowInfoQueueC:
                        assets.AddRange(GetAssets(subFlowInfoQueueC, subFlowInfoQueueC.Count));
                        break;
                    case ConcurrentQueue<OriginalImageSource> originalImageSourceQueueC:
                        assets.AddRange(GetAssets(originalImageSourceQueueC, originalImageSourceQueueC.Count));
                        break;
                    case ConcurrentQueue<PreviewImageSource> previewImageSourceQueueC:
                        assets.AddRange(GetAssets(previewImageSourceQueueC, previewImageSourceQueueC.Count));
                        break;
                    case ConcurrentQueue<DataFileSource> dataFileSourceQueueC:
                        assets.AddRange(GetAssets(dataFileSourceQueueC, dataFileSourceQueueC.Count));
                        break;
                }
            }

            return assets;
        }

        private static (ICollection Queue, int Count, Action<int, IDBSession> Action) GetLargeQueue(List<(ICollection Queue, Action<int, IDBSession> Action)> queues)
        {
            var count = 0;
            var largeQueue = (Queue: (ICollection)null, Action: (Action<int, IDBSession>)null);
            for (var i = 0; i < queues.Count; i++)
            {
                var queueCount = queues[i].Queue.Count;
                if (queueCount <= count)
                {
                    continue;
                }
                count = queueCount;
                largeQueue = queues[i];
            }

            return (largeQueue.Queue, count, largeQueue.Action);
        }

        /// <summary>
        /// Dynamic dispatch lets one loop dequeue from any queue type; the count is read before the
        /// loop, as with the typed overload.
        /// </summary>
        private static List<object> GetAssets(dynamic queue, int count)
        {
            var assets = new List<object>();
            for (var i = 0; i < count; i++)
            {
                if (queue.TryDequeue(out dynamic asset))
                {
                    assets.Add(asset);
                }
            }
            return assets;
        }

        private static void InsertRevisionHistory<T>(IDBMigrationWorkContext context, List<T> assets, long timeStamp) where T : IBaseAsset, new()
        {
            // One revision per batch, with no user when the context has no message context.
            var revisionInfo = new RevisionInfo
            {
                Id = Guid.NewGuid(),
                Comment = "Migration",
                TimeStamp = timeStamp,
                IsPreview = false,
                UserId = context.MessageContext?.UserId
            };

            var snapshot = new RevisionInfoSnapshot
            {
                RevisionInfo = revisionInfo,
                DataFileInfo = new List<DataFileInfo>(),
                DesktopElementInfo = new List<DesktopElementInfo>(),
                Flowcharts = new List<Flowchart>(),
                FlowInfos = new List<FlowInfo>(),
                ImageCollectionInfo = new List<ImageCollectionInfo>(),
                ImageInfo = new List<InteractiveImageInfo>(),
                SubflowInfos = new List<SubFlowInfo>(),
                WebElementInfo = new List<WebElementInfo>()
            };

            switch (assets)
            {
                case List<InteractiveImageInfo> interactiveImageInfos:
                    snapshot.ImageInfo = interactiveImageInfos;
                    break;
                case List<DesktopElementInfo> desktopElementInfos:
                    snapshot.DesktopElementInfo = desktopElementInfos;
                    break;
                case List<WebElementInfo> webElementInfoAssets:
                    snapshot.WebElementInfo = webElementInfoAssets;
                    break;
                case List<DataFileInfo> dataFileInfos:
                    snapshot.DataFileInfo = dataFileInfos;
                    break;
                case List<ImageCollectionInfo> imageCollectionInfos:
                    {
                        // Existing items are read through the same session the batch was just
                        // inserted into but not yet committed, so the merged list includes rows
                        // from this batch. When items repeat across both sources, DistinctBy on
                        // MetadataId keeps the one from the incoming list because it comes first
                        // in Concat.
                        foreach (var imageCollectionInfo in imageCollectionInfos)
                        {
                            var existingItems = CollectionUnitOfWork
                                .GetCollectionItems<ImageCollectionInfo, ImageCollectionNestingItem>(context.DBSession, imageCollectionInfo.Id).ToList();

                            imageCollectionInfo.Items = imageCollectionInfo.Items != null
                                ? imageCollectionInfo.Items.Concat(existingItems).DistinctBy(b => b.MetadataId).ToList()
                                : existingItems;
                        }

                        snapshot.ImageCollectionInfo = imageCollectionInfos;

                        break;
                    }
                // Nesting items are recorded as item rows attached to the latest revision of each
                // collection that already exists, rather than as a new full snapshot. The method
                // returns early so InsertSnapshot does not also run for this batch.
                case List<ImageCollectionNestingItem> imageCollectionNestingItems:
                    {
                        var collectionIds = imageCollectionNestingItems.Select(b => b.CollectionId).Distinct().ToList();
                        var existingImageCollectionInfos = CollectionUnitOfWork.Get<ImageCollectionInfo, ImageCollectionNestingItem>(context.DBSession, collectionIds);

                        // When none of the collections exist yet there is nothing to attach items
                        // to; falling through to the end still writes a snapshot whose element
                        // lists are all empty.
                        if (!existingImageCollectionInfos.Any())
                        {
                            break;
                        }

                        foreach (var imageCollection in existingImageCollectionInfos)
                        {
                            var existingItems = imageCollectionNestingItems.Where(b => b.CollectionId == imageCollection.Id).ToList();
                            imageCollection.Items = imageCollection.Items != null
                                ? imageCollection.Items.Concat(existingItems).DistinctBy(b => b.MetadataId).ToList()
                                : existingItems;
                        }

                        snapshot.ImageCollectionInfo = existingImageCollectionInfos;
                        RevisionDbAction(InsertCollectionItemSnapshot, snapshot, context.RevisionSession);
                        return;
                    }
                case List<SubFlowInfo> subFlowInfos:
                    {
                        foreach (var subFlowInfo in subFlowInfos)
                        {
                            // A subflow info whose flowchart was already seen is snapshotted
                            // together with it and the waiting entry is removed; otherwise the
                            // info waits for its flowchart. Add throws on a FlowchartId already
                            // waiting, and Insert's catch then rolls back the whole batch.
                            if (FlowchartIdFlowchartMap.TryGetValue(subFlowInfo.FlowchartId, out var flowchart))
                            {
                                snapshot.Flowcharts.Add(flowchart);
                                snapshot.SubflowInfos.Add(subFlowInfo);
                                FlowchartIdFlowchartMap.Remove(subFlowInfo.FlowchartId);
                            }
                            else
                            {
                                FlowchartIdSubflowMap.Add(subFlowInfo.FlowchartId, subFlowInfo);
                            }
                        }
                        break;
                    }
                case List<FlowInfo> flowInfos:
                    {
                        foreach (var flowInfo in flowInfos)
                        {
                            // Same pairing as for subflows, but against the flow map. A repeated
                            // FlowchartId that is still waiting makes Add throw, which rolls back
                            // the batch in Insert.
                            if (FlowchartIdFlowchartMap.TryGetValue(flowInfo.FlowchartId, out var flowchart))
                            {
                                snapshot.Flowcharts.Add(flowchart);
                                snapshot.FlowInfos.Add(flowInfo);
                                FlowchartIdFlowchartMap.Remove(flowInfo.FlowchartId);
                            }
                            else
                            {
                                FlowchartIdFlowMap.Add(flowInfo.FlowchartId, flowInfo);
                            }
                        }
                        break;
                    }
                case List<Flowchart> flowcharts:
                    {
                        foreach (var flowchart in flowcharts)
                        {
                            // Flowcharts of any type other than Flow or Subflow are neither paired
                            // nor kept waiting, so they never reach a snapshot.
                            switch (flowchart.Type)
                            {
                                case FlowchartType.Flow:
                                    if (FlowchartIdFlowMap.TryGetValue(flowchart.Id, out var flowInfo))
                                    {
                                        snapshot.Flowcharts.Add(flowchart);
                                        snapshot.FlowInfos.Add(flowInfo);
                                        FlowchartIdFlowMap.Remove(flowchart.Id);
                                    }
                                    else
                                    {
                                        // An unpaired flowchart waits in the shared flowchart map,
                                        // where either a later flow info or a later subflow info
                                        // can claim it by Id.
                                        FlowchartIdFlowchartMap.Add(flowchart.Id, flowchart);
                                    }
                                    break;
                                case FlowchartType.Subflow:
                                    if (FlowchartIdSubflowMap.TryGetValue(flowchart.Id, out var subFlowInfo))
                                    {
                                        snapshot.Flowcharts.Add(flowchart);
                                        snapshot.SubflowInfos.Add(subFlowInfo);
                                        FlowchartIdSubflowMap.Remove(flowchart.Id);
                                    }
                                    else
                                    {
                                        FlowchartIdFlowchartMap.Add(flowchart.Id, flowchart);
                                    }
                                    break;
                            }
                        }
                        break;
                    }
                // Asset kinds without a case, such as hierarchy items, metadata and sources, get
                // no revision history at all.
                default:
                    return;
            }

            RevisionDbAction(InsertSnapshot, snapshot, context.RevisionSession);
        }

        /// <summary>
        /// A failing revision write is logged and rolled back but never rethrown, so it does not
        /// undo the main insert.
        /// </summary>
        private static void RevisionDbAction(Action<RevisionInfoSnapshot, IRevisionHistoryDBSession> action, RevisionInfoSnapshot snapshot, IRevisionHistoryDBSession revisionSession)
        {
            try
            {
                action?.Invoke(snapshot, revisionSession);
                revisionSession?.Commit();
            }
            catch (Exception e)
            {
                revisionSession?.Rollback();
                Logger.Error(e, "Could not import revision info");
            }
        }

        private static void InsertSnapshot(RevisionInfoSnapshot snapshot, IRevisionHistoryDBSession revisionSession)
        {
            var fullRevision = snapshot.GetFullRevision();
            PrineRo.DB.Manager.UnitsOfWork.RevisionHistory.RevisionHistoryInsertUnitOfWork.Insert(fullRevision, revisionSession, false);
        }

        private static void InsertCollectionItemSnapshot(RevisionInfoSnapshot snapshot, IRevisionHistoryDBSession revisionSession)
        {
            var fullRevision = snapshot.GetFullRevision();
            var revisionHistoryEntityManager = DBContainer.GetManager<IRevisionHistoryDBEntityManager<ImageCollectionRevision>>(revisionSession);
            foreach (var imageCollectionFullRevision in fullRevision.ImageCollectionInfo)
            {
                // Each item is linked to the newest stored revision of its collection, so a
                // revision for that collection must already exist in the revision store.
                var lastVersion = revisionHistoryEntityManager.GetLastVersion(imageCollectionFullRevision.Element.EntityId);
                foreach (var item in imageCollectionFullRevision.Items)
                {
                    item.RevisionHistoryId = lastVersion.Id;
                }
            }
            PrineRo.DB.Manager.UnitsOfWork.RevisionHistory.RevisionHistoryInsertUnitOfWork.InsertOrReplaceEntityItem(
                fullRevision.ImageCollectionInfo.SelectMany(b => b.Items).ToList(),
                revisionSession);
        }

        /// <summary>
        /// Lists every flowchart, flow and subflow that never found its partner, then clears all
        /// three maps. A second call returns an empty string until new batches leave entries
        /// waiting, and an empty result means every pair was matched.
        /// </summary>
        public static string CheckRevisionFlowchartDictionaries()
        {
            var stringBuilder = new StringBuilder();
            if (FlowchartIdFlowchartMap.NotIsNullOrEmpty())
            {
                foreach (var keyValuePair in FlowchartIdFlowchartMap)
                {
                    stringBuilder.AppendLine($"Flowchart: Id: {keyValuePair.Value.Id}, Type: {keyValuePair.Value.Type}");
                }
                FlowchartIdFlowchartMap.Clear();
            }
            if (FlowchartIdFlowMap.NotIsNullOrEmpty())
            {
                foreach (var keyValuePair in FlowchartIdFlowMap)
                {
                    stringBuilder.AppendLine($"Flow: Title: {keyValuePair.Value.Title}[{keyValuePair.Value.Id}], Flowchart Id: {keyValuePair.Value.FlowchartId}");
                }
                FlowchartIdFlowMap.Clear();
            }
            if (FlowchartIdSubflowMap.NotIsNullOrEmpty())
            {
                foreach (var keyValuePair in FlowchartIdSubflowMap)
                {
                    stringBuilder.AppendLine($"SubFlow: Title: {keyValuePair.Value.Title}[{keyValuePair.Value.Id}], Flowchart Id: {keyValuePair.Value.FlowchartId}");
                }
                FlowchartIdSubflowMap.Clear();
            }

            return stringBuilder.ToString();
        }
    }
}
