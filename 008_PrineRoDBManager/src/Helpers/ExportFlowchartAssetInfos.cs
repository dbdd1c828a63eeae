using System.Collections.Generic;
using System.Linq;
using PrineRo.Common.Extensions;
using PrineRo.AutomationStudio.Common.ExportImport;
using PrineRo.AutomationStudio.Common.Helpers;
using PrineRo.DB.Manager.UnitsOfWork;
using PrineRo.Entities;
using PrineRo.Entities.Collection;
using PrineRo.Entities.CustomBlocks;
using PrineRo.Entities.DataFiles;
using PrineRo.Entities.Images;
using PrineRo.Entities.UIElements.Desktop;
using PrineRo.Entities.UIElements.Web;

namespace PrineRo.DB.Manager.Helpers
{
    /// <summary>
    /// Collects every asset that the given flowcharts use, including those of nested sub-flows, so
    /// they can be exported together.
    /// </summary>
    class ExportFlowchartAssetInfos
    {
        public List<SubFlowInfo> SubFlowInfos { get; set; }

        public List<DesktopElementInfo> DesktopElementInfos { get; set; }

        public List<DesktopCollectionInfo> DesktopCollectionInfos { get; set; }

        public List<DesktopCollectionNestingItem> DesktopCollectionNestingItems { get; set; }

        public List<WebElementInfo> WebElementInfos { get; set; }

        public List<WebCollectionInfo> WebCollectionInfos { get; set; }

        public List<WebCollectionNestingItem> WebCollectionNestingItems { get; set; }

        public List<InteractiveImageInfo> ImagesInfos { get; set; }

        public List<ImageCollectionInfo> ImageCollectionInfos { get; set; }

        public List<ImageCollectionNestingItem> ImageCollectionNestingItems { get; set; }

        public List<DataFileInfo> DataFileInfos { get; set; }

        /// <summary>
        /// Instances come only from GetAllFlowchartAssetInfos, so every list property is always
        /// non-null.
        /// </summary>
        private ExportFlowchartAssetInfos()
        {

        }

        public static ExportFlowchartAssetInfos GetAllFlowchartAssetInfos(List<Flowchart> flowcharts)
        {
            var assets = FlowchartUsedAssetsIdsInfos.GetFlowchartUsedAssetsIds(flowcharts);
            var subFlowInfos = UnitOfWorkFactory.Get<SubFlowInfo>(assets.SubFlowsIds).ToList();
            // Extended element records are reduced to their plain info form so they match the
            // other element lists.
            var desktopElementInfos = DesktopElementUnitOfWork.GetExtended(assets.DesktopElementIds).Cast<DesktopElementInfoExtended>().Select(e => e.ReduceToElementInfo()).ToList();
            // The desktop and web collection lists start empty and nothing fills them here.
            // Because of that, the nesting branches below are never entered for desktop or web.
            var desktopCollectionInfos = new List<DesktopCollectionInfo>();
            var webElementInfos = WebElementUnitOfWork.GetExtended(assets.WebElementIds).Cast<WebElementInfoExtended>().Select(e => e.ReduceToElementInfo()).ToList();
            var webCollectionInfos = new List<WebCollectionInfo>();
            var inreractiveImagesInfos = UnitOfWorkFactory.Get<InteractiveImageInfo>(assets.ImagesIds).ToList();
            var imagesCollectionsInfos = UnitOfWorkFactory.Get<ImageCollectionInfo>(assets.ImageCollectionsIds).ToList();
            var dataFileInfos = UnitOfWorkFactory.Get<DataFileInfo>(assets.DataFilesIds).ToList();
            // Image collections with null Items are skipped. The nested items of the remaining
            // ones are flattened into one list.
            var imageCollectionNestingItems = imagesCollectionsInfos.Where(e => e.Items != null).SelectMany(e => e.Items).ToList();
            var desktopCollectionNestingItems = new List<DesktopCollectionNestingItem>();
            var webCollectionNestingItems = new List<WebCollectionNestingItem>();

            if (desktopCollectionNestingItems.NotIsNullOrEmpty())
            {
                var collectionItemsAndElements = GetAllNestingItemsFromAllCollections<DesktopCollectionInfo, DesktopCollectionNestingItem, DesktopElementInfo>(desktopCollectionInfos);
                desktopCollectionNestingItems.AddRange(collectionItemsAndElements.Item1);
                desktopElementInfos.AddRange(collectionItemsAndElements.Item2);
            }

            if (webCollectionNestingItems.NotIsNullOrEmpty())
            {
                var collectionItemsAndElements = GetAllNestingItemsFromAllCollections<WebCollectionInfo, WebCollectionNestingItem, WebElementInfo>(webCollectionInfos);
                webCollectionNestingItems.AddRange(collectionItemsAndElements.Item1);
                webElementInfos.AddRange(collectionItemsAndElements.Item2);
            }

            if (imageCollectionNestingItems.NotIsNullOrEmpty())
            {
                // Loads the images that collection items point to through MetadataId. The nesting
                // items replace the list gathered above, so each item appears once in the result.
                var collectionItemsAndElements = GetAllNestingItemsFromAllCollections<ImageCollectionInfo, ImageCollectionNestingItem, InteractiveImageInfo>(imagesCollectionsInfos);
                imageCollectionNestingItems = collectionItemsAndElements.Item1;
                inreractiveImagesInfos.AddRange(collectionItemsAndElements.Item2);
            }

            var result = new ExportFlowchartAssetInfos
            {
                SubFlowInfos = subFlowInfos,
                DataFileInfos = dataFileInfos,
                DesktopElementInfos = desktopElementInfos,
                DesktopCollectionInfos = desktopCollectionInfos,
                DesktopCollectionNestingItems = desktopCollectionNestingItems,
                WebElementInfos = webElementInfos,
                WebCollectionInfos = webCollectionInfos,
                WebCollectionNestingItems = webCollectionNestingItems,
                ImagesInfos = inreractiveImagesInfos,
                ImageCollectionInfos = imagesCollectionsInfos,
                ImageCollectionNestingItems = imageCollectionNestingItems,
            };

            // Recurses into sub-flows and merges their assets into this result. A sub-flow that
            // refers back to an ancestor would recurse without end, because nothing tracks
            // flowcharts already visited.
            if (result.SubFlowInfos.NotIsNullOrEmpty())
            {
                var subFlows = UnitOfWorkFactory.Get<Flowchart>(result.SubFlowInfos.Select(e => e.FlowchartId).ToList()).ToList();
                var subFlowsResult = GetAllFlowchartAssetInfos(subFlows);
                // The loaded sub-flows are appended to the caller's list. This changes the
                // argument, which the caller sees after the call returns.
                flowcharts.AddRange(subFlows);
                result.MergeAssets(subFlowsResult);
            }

            return result;
        }

        /// <summary>
        /// Flattens the items of all collections and loads the assets their MetadataIds refer to.
        /// Collections with null Items are skipped.
        /// </summary>
        private static (List<TNestingItem>, List<TAssetInfo>) GetAllNestingItemsFromAllCollections<TCollectionInfo, TNestingItem, TAssetInfo>(List<TCollectionInfo> collections)
            where TCollectionInfo : CollectionInfo<TNestingItem>, new()
            where TNestingItem : CollectionNestingItem, new()
            where TAssetInfo : Asset, new()
        {
            var nestingItems = collections.Where(e => e.Items != null).SelectMany(e => e.Items).ToList();
            var assetInfos = UnitOfWorkFactory.Get<TAssetInfo>(nestingItems.Select(e => e.MetadataId).ToList()).ToList();
            return (nestingItems, assetInfos);
        }

        /// <summary>
        /// Appends every list from toMergeWith without removing duplicates. Returns this so calls
        /// can be chained.
        /// </summary>
        public ExportFlowchartAssetInfos MergeAssets(ExportFlowchartAssetInfos toMergeWith)
        {
            SubFlowInfos.AddRange(toMergeWith.SubFlowInfos);
            DesktopElementInfos.AddRange(toMergeWith.DesktopElementInfos);
            DesktopCollectionInfos.AddRange(toMergeWith.DesktopCollectionInfos);
            DesktopCollectionNestingItems.AddRange(toMergeWith.DesktopCollectionNestingItems);
            WebElementInfos.AddRange(toMergeWith.WebElementInfos);
            WebCollectionInfos.AddRange(toMergeWith.WebCollectionInfos);
            WebCollectionNestingItems.AddRange(toMergeWith.WebCollectionNestingItems);
            ImagesInfos.AddRange(toMergeWith.ImagesInfos);
            ImageCollectionInfos.AddRange(toMergeWith.ImageCollectionInfos);
            ImageCollectionNestingItems.AddRange(toMergeWith.ImageCollectionNestingItems);
            DataFileInfos.AddRange(toMergeWith.DataFileInfos);
            return this;
        }
    }
}
