using PrineRo.AutomationStudio.Common.Communication.Messages.Assets.Base.Requests;
using PrineRo.AutomationStudio.Common.Communication.Messages.Assets.Requests;
using PrineRo.AutomationStudio.Common.Communication.Messages.CloneHierarchy;
using PrineRo.AutomationStudio.Common.Helpers;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.BusinessEntities.CloneHierarchy.Abstractions;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.UnitsOfWork;
using PrineRo.Entities;
using PrineRo.Entities.Cases;
using PrineRo.Entities.Collection;
using PrineRo.Entities.CustomBlocks;
using PrineRo.Entities.DataFiles;
using PrineRo.Entities.Enums;
using PrineRo.Entities.Images;
using PrineRo.Entities.LValues;
using PrineRo.Entities.UIElements.Desktop;
using PrineRo.Entities.UIElements.Web;
using PrineRo.Common.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PrineRo.DB.Manager.BusinessEntities.CloneHierarchy
{
    class FlowHierarchyItemClonner : HierarchyMetadataItemClonner<FlowTreeHierarchyItem, FlowTreeHierarchyItemSortOrder, HierarchyItemMetadata>
    {
        protected List<Flowchart> flowcharts = new List<Flowchart>();
        protected List<FlowInfo> flows = new List<FlowInfo>();
        protected List<SubFlowInfo> subFlowInfos = new List<SubFlowInfo>();
        protected List<WebElementInfo> webElementInfos = new List<WebElementInfo>();
        protected List<DesktopElementInfo> desktopElementInfos = new List<DesktopElementInfo>();
        protected List<DataFileInfo> dataFileInfos = new List<DataFileInfo>();
        protected List<InteractiveImageInfo> imageInfos = new List<InteractiveImageInfo>();
        protected List<ImageCollectionInfo> imageCollectionInfos = new List<ImageCollectionInfo>();
        public FlowHierarchyItemClonner(IMainDBSession session, Guid requestId, FlowTreeHierarchyItem asset, Guid destinationAssetId, CopyMode copyMode, Guid newHierarchyItemId) : base(session, requestId, asset, destinationAssetId, copyMode, newHierarchyItemId)
        {

        }

        protected override ICloneHierarchyItem CreatCloneInfo()
        {
            return GetCloneHierarchyItemMessage<CloneFlowTreeHierarchyItemsMessage>();
        }

        /// <summary>
        /// Fills a clone message of type T from the lists gathered by CollectItems; the lists are
        /// passed by reference, so this should be called after Remap has updated them.
        /// </summary>
        protected ICloneHierarchyItem GetCloneHierarchyItemMessage<T>() where T : BaseCloneFlowTreeHierarchyItemsMessage, new()
        {
            var message = new T
            {
                HierarchyItem = hierarchyItem,
                HierarchyItems = hierarchyItems,
                MessageId = requestId,
                DataFileInfos = dataFileInfos,
                FlowInfos = flows,
                DesktopElementInfos = desktopElementInfos,
                WebElementInfos = webElementInfos,
                Flowcharts = flowcharts,
                ImageCollectionInfos = imageCollectionInfos,
                InteractiveImageInfos = imageInfos,
                Metadatas = metadatas,
                SubFlowInfos = subFlowInfos,
                SortOrders = sortOrders,
            };
            return message;
        }

        protected override void CollectItems()
        {
            // The base collects the hierarchy items and metadata first; CollectInfos depends on
            // that metadata list being filled.
            base.CollectItems();
            CollectInfos();
        }

        protected override IEnumerable<FlowTreeHierarchyItem> GetCloneChildItems(FlowTreeHierarchyItem hierarchyItem)
        {
            var type = hierarchyItem.Type;
            // In Copy mode a flowchart or custom block is copied as a single leaf, and its
            // children are not walked; in Reference mode their contents are gathered too.
            if (copyMode == CopyMode.Copy)
            {
                if (type == EnumAssetHierarchyType.Flowchart) yield break;
                if (type == EnumAssetHierarchyType.CustomeBlock) yield break;
            }

            switch (type)
            {
                case EnumAssetHierarchyType.Flowchart:
                case EnumAssetHierarchyType.CustomeBlock:
                case EnumAssetHierarchyType.Folder:
                    {
                        // Depth-first: each child is yielded before its own descendants, so a
                        // parent always precedes its children in the result.
                        foreach (var child in hierarchyManager.GetByParentId(hierarchyItem.Id))
                        {
                            yield return child;
                            foreach (var e in GetCloneChildItems(child))
                            {
                                yield return e;
                            }
                        }
                        break;
                    }
                // Any other asset type is a leaf and contributes no children.
                default: yield break;
            }
        }

        protected virtual void CollectInfos()
        {
            // Metadata is grouped by asset type so each kind of info is loaded with one batched
            // call per type.
            metadatas.GroupBy(e => e.Type)
                .ToDictionary(e => e.Key, e => e.Select(__ => __.Id).ToList())
                .ForEach(group =>
                {
                    GetFlowTreeInfos(group.Key, group.Value);
                });

            // Charts are collected for both flows and sub-flows in one load; a chart id shared by
            // both appears twice in the id list.
            var chartIds = flows.Select(e => e.FlowchartId)
                .Concat(subFlowInfos.Select(e => e.FlowchartId))
                .ToList();
            flowcharts.AddRange(FlowchartUnitOfWork.Get(session, chartIds));

            // Collections with a null Items list add no ids.
            var imageCollectionItemMetadataIds = imageCollectionInfos.Where(e => e.Items != null)
                .SelectMany(e => e.Items)
                .Select(e => e.MetadataId)
                .ToList();

            // Metadata for images inside collections is added after the grouping above, so those
            // images are loaded by the explicit Image call below rather than by the type groups.
            CollectCollectionItemMetadata(imageCollectionItemMetadataIds);

            GetFlowTreeInfos(EnumAssetHierarchyType.Image, imageCollectionItemMetadataIds);
        }

        private void CollectCollectionItemMetadata(List<Guid> metadaIds)
        {
            var manager = DBContainer.GetManager<IBaseEntityManager<HierarchyItemMetadata>>(session);
            metadatas.AddRange(manager.Get(metadaIds));
        }

        private void GetFlowTreeInfos(EnumAssetHierarchyType type, List<Guid> ids)
        {
            // Empty id lists return early, which avoids a database call for a type that has no
            // items.
            if (!ids.Any())
            {
                return;
            }

            switch (type)
            {
                case EnumAssetHierarchyType.Flowchart:
                    var flowInfos = UnitOfWorkFactory.Get<FlowInfo>(ids).ToList();
                    flows.AddRange(flowInfos);
                    break;
                case EnumAssetHierarchyType.CustomeBlock:
                    subFlowInfos.AddRange(UnitOfWorkFactory.Get<SubFlowInfo>(ids));
                    break;
                case EnumAssetHierarchyType.WebElement:
                    webElementInfos.AddRange(WebElementUnitOfWork.GetExtended(ids));
                    break;
                case EnumAssetHierarchyType.Element:
                    desktopElementInfos.AddRange(DesktopElementUnitOfWork.GetExtended(ids));
                    break;
                case EnumAssetHierarchyType.DataFile:
                    dataFileInfos.AddRange(UnitOfWorkFactory.Get<DataFileInfo>(ids));
                    break;
                case EnumAssetHierarchyType.Image:
                    imageInfos.AddRange(UnitOfWorkFactory.Get<InteractiveImageInfo>(ids));
                    break;
                case EnumAssetHierarchyType.ImageCollection:
                    imageCollectionInfos.AddRange(UnitOfWorkFactory.Get<ImageCollectionInfo>(ids));
                    break;
                // Code items have no info record to load; they are carried by their hierarchy and
                // metadata entries alone.
                case EnumAssetHierarchyType.Code:
                    break;
            }
        }

        /// <summary>
        /// Order matters: RemapFlows and RemapSubflow read FlowchartId through GetNewId, and
        /// RemapFlowchart runs last so every building block and property id it maps to has already
        /// been assigned.
        /// </summary>
        protected override void Remap()
        {
            RemapClonedItemId();
            RemapFlows();
            RemapSubflow();
            RemapWebElement();
            RemapDesktopElement();
            // Data files, images and image collections are re-keyed before the hierarchy ids and
            // metadata ids, so their lists must already be filled by CollectInfos.
            RemapDataFile();
            RemapImage();
            RemapImageCollection();
            RemapHierarchyId();
            RemapMetadataIds();
            RemapFlowchart();
        }

        private void RemapImage()
        {

            foreach (var info in imageInfos)
            {
                info.Id = GetNewId(info.Id);
            }
        }

        private void RemapDataFile()
        {
            foreach (var info in dataFileInfos)
            {
                info.Id = GetNewId(info.Id);
            }
        }

        private void RemapImageCollection()
        {
            foreach (var info in imageCollectionInfos)
            {
                info.Id = GetNewId(info.Id);
                info.Items?.ForEach(e =>
                {
                    e.Id = GetNewId(e.Id);
                    // CollectionId takes info.Id after that Id was remapped two lines up, so items
                    // always point at the new collection.
                    e.CollectionId = info.Id;
                    e.MetadataId = GetNewId(e.MetadataId);
                    // The previous sibling is remapped as well, so the item order inside the
                    // copied collection is preserved.
                    e.PreviousSiblingId = GetNewId(e.PreviousSiblingId);
                });
            }
        }

        private void RemapDesktopElement()
        {
            foreach (var info in desktopElementInfos)
            {
                info.Id = GetNewId(info.Id);
                // Only the extended element type carries strategy holders; a plain
                // DesktopElementInfo keeps just its fields and methods remapped.
                if (info is DesktopElementInfoExtended desktopElementInfo)
                {
                    StrategyHelper.UpdateHoldersIds(desktopElementInfo, GetNewId);
                }
                info.Fields?.ForEach(e =>
                {
                    e.Id = GetNewId(e.Id);
                    e.ElementId = info.Id;
                });
                info.SupportedMethods?.ForEach(e =>
                {
                    e.Id = GetNewId(e.Id);
                    e.ElementId = info.Id;
                });
            }
        }

        private void RemapWebElement()
        {
            foreach (var info in webElementInfos)
            {
                info.Id = GetNewId(info.Id);
                if (info is WebElementInfoExtended webElementInfo)
                {
                    StrategyHelper.UpdateHoldersIds(webElementInfo, GetNewId);
                }
                info.Fields?.ForEach(e =>
                {
                    e.Id = GetNewId(e.Id);
                    e.ElementId = info.Id;
                });
            }
        }

        private void RemapSubflow()
        {
            foreach (var info in subFlowInfos)
            {
                info.Id = GetNewId(info.Id);
                info.FlowchartId = GetNewId(info.FlowchartId);
                info.FlowProperties?.ForEach(RemapFlowProperty);
            }
        }

        protected virtual void RemapFlows()
        {
            foreach (var info in flows)
            {
                info.Id = GetNewId(info.Id);
                info.FlowchartId = GetNewId(info.FlowchartId);
            }
        }

        private void RemapFlowchart()
        {
            // Flowcharts are remapped in parallel, so GetNewId and GetMappedId are shared across
            // threads here; each flowchart only touches its own blocks and properties.
            Parallel.ForEach(flowcharts, flowchart =>
            {
                flowchart.Id = GetNewId(flowchart.Id);
                flowchart.FlowProperties?.ForEach(RemapFlowProperty);
                flowchart.BuildingBlocks?.ForEach(e =>
                {
                    e.Id = GetNewId(e.Id);
                    e.FlowchartId = flowchart.Id;
                    // In Reference mode a block keeps pointing at a template, and the template id
                    // is translated to the copied item when one was mapped; in Copy mode the
                    // template id is left as it was.
                    if (copyMode == CopyMode.Reference)
                    {
                        e.TemplateId = GetMappedId(e.TemplateId);
                    }
                });
            });
        }

        private void RemapFlowProperty(FlowPropertyInfo fp)
        {
            fp.Id = GetNewId(fp.Id);
            fp.ParentBuildingBlockId = GetNewId(fp.ParentBuildingBlockId);
            fp.ParentFlowPropertyId = GetNewId(fp.ParentFlowPropertyId);
            if (copyMode == CopyMode.Reference)
            {
                fp.TemplateId = GetMappedId(fp.TemplateId);
            }
            fp.ConnectedTo?.ForEach(__ =>
            {
                // Connections get fresh random ids rather than mapped ones, because nothing else
                // in the copied set refers to a connection by id.
                __.Id = Guid.NewGuid();
                __.OutputFlowPropertyId = GetNewId(__.OutputFlowPropertyId);
                __.InputFlowPropertyId = GetNewId(__.InputFlowPropertyId);
            });
            // The value id is remapped before the entity is touched, and the entity's own Id is
            // then forced to match it so the property and its value stay linked.
            fp.ValueId = GetNewId(fp.ValueId);
            // A property with no value id, or with an id but no loaded value, keeps only the
            // remapped id and its value entity is not rewritten.
            if (fp.ValueId.HasValue && fp.Value != null)
            {
                var lValue = fp.Value;
                lValue.Id = fp.ValueId.Value;
                RemapLValue(fp, lValue);
            }
        }

        private void RemapLValue(FlowPropertyInfo fp, LValueEntity lValue)
        {
            // L info value
            if (lValue is LInfoValueEntity infoValue)
            {
                if (copyMode == CopyMode.Reference)
                {
                    infoValue.Value = GetMappedId(infoValue.Value);
                }

                // collection
                if (lValue is LImageCollectionEntity lcollection)
                {
                    lcollection.Items?.ForEach(__ =>
                    {
                        __.Id = Guid.NewGuid();
                        __.CollectionId = lcollection.Id;
                        if (copyMode == CopyMode.Reference)
                        {
                            __.Value = GetMappedId(__.Value);
                        }
                    });
                }
            }

            //code
            if (lValue is LCodeCSharpEntity lcode)
            {
                lcode.References?.ForEach(__ =>
                {
                    __.Id = Guid.NewGuid();
                    __.LCodeId = lcode.Id;
                });
            }
        }
    }
}
