using System;
using System.Collections.Generic;
using System.Linq;
using Calvanix.Common.Constants;
using PrineRo.Entities;
using PrineRo.Entities.LValues;

namespace PrineRo.AutomationStudio.Common.ExportImport
{
    /// <summary>
    /// The ids of the assets flowcharts refer to: sub-flows through their sub-flow blocks, the
    /// others through the values of their flow properties.
    /// </summary>
    public class FlowchartUsedAssetsIdsInfos
    {
        public List<Guid> SubFlowsIds { get; private set; }

        public List<Guid> DesktopElementIds { get; private set; }

        public List<Guid> WebElementIds { get; private set; }

        public List<Guid> ImagesIds { get; private set; }

        public List<Guid> ImageCollectionsIds { get; private set; }

        public List<Guid> DataFilesIds { get; private set; }

        public static FlowchartUsedAssetsIdsInfos GetFlowchartUsedAssetsIds(List<Flowchart> flowcharts)
        {
            // Null FlowProperties or BuildingBlocks count as none, and OfType below drops null
            // values.
            var values = flowcharts
                .SelectMany(e => e.FlowProperties ?? new List<FlowPropertyInfo>())
                .Select(e => e.Value)
                .ToList();

            // OfType also takes subclasses of T. Each list keeps first-seen order without
            // duplicates.
            List<Guid> Ids<T>() where T : LInfoValueEntity => values.OfType<T>().Select(e => e.Value).Distinct().ToList();

            // Sub-flow blocks without a TemplateId are skipped; the TemplateId is what gets listed
            // as the sub-flow id.
            return new FlowchartUsedAssetsIdsInfos
            {
                SubFlowsIds = flowcharts
                    .SelectMany(e => e.BuildingBlocks ?? new List<BuildingBlockInfo>())
                    .Where(e => e.Type == BuildingBlockEnum.SubFlow && e.TemplateId.HasValue)
                    .Select(e => e.TemplateId.Value)
                    .Distinct()
                    .ToList(),
                DesktopElementIds = Ids<LDesktopElementEntity>(),
                WebElementIds = Ids<LWebElementEntity>(),
                ImagesIds = Ids<LImageEntity>(),
                ImageCollectionsIds = Ids<LImageCollectionEntity>(),
                DataFilesIds = Ids<LFileEntity>()
            };
        }
    }
}
