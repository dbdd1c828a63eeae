using DesktopStrategy = PrineRo.Models.Models.DesktopUI.DesktopStrategy;
using PrineRo.Models.Models.Web.XPath;
using PrineRo.AutomationStudio.Common.BusinessEntities.RevisionHistory;
using PrineRo.AutomationStudio.Common.Helpers;
using PrineRo.Common.Helpers;
using PrineRo.Entities;
using PrineRo.Entities.Cases;
using PrineRo.Entities.Collection;
using PrineRo.Entities.CustomBlocks;
using PrineRo.Entities.DataFiles;
using PrineRo.Entities.Images;
using PrineRo.Entities.RevisionHistory;
using PrineRo.Entities.UIElements.Desktop;
using PrineRo.Entities.UIElements.Strategy;
using PrineRo.Entities.UIElements.Web;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.DB.Manager.UnitsOfWork.RevisionHistory
{
    /// <summary>
    /// Maps a stored revision snapshot back into the entity shapes used by a live project, so an
    /// earlier version can be restored. Ids come from each revision's EntityId, so restored items
    /// keep the ids they had when the revision was taken.
    /// </summary>
    public static class RevisionToEntityHistoryExtension
    {
        /// <summary>
        /// Returns null for a null snapshot. FlowInfos may be null and yields an empty list. The
        /// other collections are dereferenced directly and must be non-null.
        /// </summary>
        public static RevisionInfoSnapshot GetRestorRevision(this RevisionFullInfoSnapshot snapshot)
        {
            if (snapshot == null)
            {
                return null;
            }
            RevisionInfoSnapshot item = new RevisionInfoSnapshot()
            {
                DataFileInfo = snapshot.DataFileInfo.Select(e => Restore(e)).ToList(),
                DesktopElementInfo = snapshot.DesktopElementInfo.Select(e => Restore(e)).ToList(),
                WebElementInfo = snapshot.WebElementInfo.Select(e => Restore(e)).ToList(),
                ImageCollectionInfo = snapshot.ImageCollectionInfo.Select(e => Restore(e)).ToList(),
                ImageInfo = snapshot.ImageInfo.Select(e => Restore(e)).ToList()
            };
            // A missing flow list becomes an empty list rather than null, so callers can enumerate
            // FlowInfos without a check.
            item.FlowInfos = snapshot.FlowInfos?.Select(e => Restore(e)).ToList() ?? new List<FlowInfo>();
            item.SubflowInfos = snapshot.SubflowInfos.Select(e => Restore(e)).ToList();
            // Flowcharts are rebuilt by RestorFlowchartFromRevisionExtension, which also restores
            // sub-flow properties and connectors. The two stay consistent only if both use the
            // same revision model.
            item.Flowcharts = snapshot.Flowcharts.Select(e => RestorFlowchartFromRevisionExtension.Restore(e)).ToList();
            return item;
        }

        private static FlowInfo Restore(this FlowInfoRevision e)
        {
            FlowInfo item = new FlowInfo()
            {
                Id = e.EntityId,
                Description = e.Description,
                FlowchartId = e.FlowchartId,
                IsFailedUnlessPassed = e.IsFailedUnlessPassed,
                LoggingLevel = e.LoggingLevel,
                TimeoutSeconds = e.TimeoutSeconds,
                VideoRecording = e.VideoRecording,
                Title = e.Title
            };
            return item;
        }

        private static SubFlowInfo Restore(this SubFlowFullRevision e)
        {
            SubFlowInfo item = new SubFlowInfo()
            {
                Id = e.Element.EntityId,
                FlowchartId = e.Element.FlowchartId,
                Title = e.Element.Title
            };
            // FlowProperties must be populated before the loop below, because connectors are
            // attached by matching each property's Id.
            item.FlowProperties = e.FlowProperties?.Select(x => RestorFlowchartFromRevisionExtension.Restore(x)).ToList() ?? new List<FlowPropertyInfo>();
            // Connectors are grouped by output property id. A property with no entry in the
            // dictionary keeps its ConnectedTo value unchanged rather than getting an empty list.
            Dictionary<Guid, List<ConnectedPropertyInfo>> connectorsByOutput = RestorFlowchartFromRevisionExtension.RestoreConnectorsAndGroupByOutput(e.Connectors);
            foreach (FlowPropertyInfo entity in item.FlowProperties)
            {
                if (connectorsByOutput != null && connectorsByOutput.TryGetValue(entity.Id, out var value))
                {
                    entity.ConnectedTo = value;
                }
            }
            return item;
        }

        private static DesktopElementInfo Restore(this DesktopElementFullRevision efull)
        {
            DesktopElementRevision e = efull.Element;
            // StrategyListSource holds the strategies as serialized JSON. When it is null, both
            // StrategyHolders and SelectedStrategyHolder stay null.
            List<DesktopStrategy> strat = (e.StrategyListSource != null) ? JsonHelper.Deserialize<List<DesktopStrategy>>(e.StrategyListSource) : null;
            DesktopStrategyHolder selected = null;
            // ToHolders fills selected through the ref argument, so it must run before the
            // initializer that reads selected.
            List<DesktopStrategyHolder> hold = strat == null ? null : StrategyHelper.ToHolders<DesktopStrategyHolder>(strat, e.EntityId, ref selected);
            DesktopElementInfoExtended item = new DesktopElementInfoExtended()
            {
                Id = e.EntityId,
                Title = e.Title,
                StrategyListSource = e.StrategyListSource,
                StrategyHolders = hold,
                SelectedStrategyHolder = selected,
                ClickPointX = e.ClickPointX,
                ClickPointY = e.ClickPointY,
                InspectedHight = e.InspectedHight,
                InspectedWidth = e.InspectedWidth,
                DefaultMethod = e.DefaultMethod,
                RawId = e.RawId,
                HasImage = e.HasImage
            };

            // Unlike flow properties and image items, a null Methods or Fields list stays null
            // here instead of becoming an empty list.
            item.SupportedMethods = efull.Methods?.Select(m => Restore(m)).ToList();
            item.Fields = efull.Fields?.Select(f => Restore(f)).ToList();
            return item;
        }

        private static DesktopElementPatternMethodEntity Restore(this DesktopPatternMethodRevision e)
        {
            DesktopElementPatternMethodEntity item = new DesktopElementPatternMethodEntity()
            {
                Id = e.EntityId,
                ElementId = e.ElementId,
                Method = e.Method
            };
            return item;
        }

        private static DesktopDynamicFieldEntity Restore(this DesktopFieldRevision e)
        {
            DesktopDynamicFieldEntity item = new DesktopDynamicFieldEntity()
            {
                Id = e.EntityId,
                ElementId = e.ElementId,
                Title = e.Title,
                DefaultValue = e.DefaultValue
            };
            return item;
        }

        private static WebElementInfo Restore(this WebElementFullRevision e)
        {
            // This follows the desktop path: null JSON leaves the holders and selection null, and
            // ToHolders sets selected through ref.
            List<XPathWebItem> strat = (e.Element.StrategyListSource != null) ? JsonHelper.Deserialize<List<XPathWebItem>>(e.Element.StrategyListSource) : null;
            WebStrategyHolder selected = null;
            List<WebStrategyHolder> hold = strat == null ? null : StrategyHelper.ToHolders<WebStrategyHolder>(strat, e.Element.EntityId, ref selected);
            WebElementInfoExtended item = new WebElementInfoExtended()
            {
                Id = e.Element.EntityId,
                Title = e.Element.Title,
                StrategyListSource = e.Element.StrategyListSource,
                StrategyHolders = hold,
                SelectedStrategyHolder = selected,
                RawId = e.Element.RawId,
                HasImage = e.Element.HasImage
            };

            // A null Fields list stays null, and web elements restore no supported methods.
            item.Fields = e.Fields?.Select(f => Restore(f)).ToList();
            return item;
        }

        private static WebDynamicFieldEntity Restore(this WebFieldRevision e)
        {
            WebDynamicFieldEntity item = new WebDynamicFieldEntity()
            {
                Id = e.EntityId,
                ElementId = e.ElementId,
                Title = e.Title,
                DefaultValue = e.DefaultValue
            };
            return item;
        }

        private static ImageCollectionInfo Restore(this ImageCollectionFullRevision e)
        {
            ImageCollectionInfo item = new ImageCollectionInfo()
            {
                Id = e.Element.EntityId,
                Title = e.Element.Title
            };
            // A missing item list becomes empty. Order within a collection is kept through
            // PreviousSiblingId, not through list position, so the order of the returned items
            // carries no meaning.
            item.Items = e.Items?.Select(p => Restore(p)).ToList() ?? new List<ImageCollectionNestingItem>();
            return item;
        }

        private static ImageCollectionNestingItem Restore(this ImageCollectionItemRevision e)
        {
            ImageCollectionNestingItem item = new ImageCollectionNestingItem()
            {
                Id = e.EntityId,
                CollectionId = e.CollectionId,
                MetadataId = e.MetadataId,
                PreviousSiblingId = e.PreviousSiblingId
            };
            return item;
        }

        private static InteractiveImageInfo Restore(this InteractiveImageRevision e)
        {
            InteractiveImageInfo item = new InteractiveImageInfo()
            {
                Id = e.EntityId,
                ClickPointX = e.ClickPointX,
                ClickPointY = e.ClickPointY,
                RawId = e.RawId,
                HasImage = e.HasImage,
                Title = e.Title
            };
            return item;
        }

        private static DataFileInfo Restore(this DataFileRevision e)
        {
            DataFileInfo item = new DataFileInfo()
            {
                Id = e.EntityId,
                RawId = e.RawId,
                Title = e.Title
            };
            return item;
        }
    }
}
