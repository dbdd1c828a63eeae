using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Entities;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.ModuleBuidingBlocks;
using PrineRo.Entities.BusinessEntities;
using PrineRo.Entities;
using PrineRo.Entities.Cases;
using PrineRo.Entities.Collection;
using PrineRo.Entities.Enums;
using PrineRo.Entities.Images;
using PrineRo.Models.Converters;
using PrineRo.Models.Factories;
using PrineRo.Models.Models.Assets;
using PrineRo.Models.Models.BuildingBlocks;
using PrineRo.Models.Models.BuildingBlocks.Module;
using PrineRo.Models.Models.Cases;
using PrineRo.Models.Models.FlowProperties;
using PrineRo.Models.Models.FlowProperties.BlockFlowProperties;
using PrineRo.Common.Extensions;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Cases
{
    using Entities = Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Entities;

    /// <summary>
    /// Maps an exported case to the flow record stored for it.
    /// </summary>
    internal static class CasesMapper
    {
        public static FlowInfo Map(CaseM model)
        {
            var flowInfo = new FlowInfo();

            flowInfo.Id = model.Id;
            flowInfo.Type = EnumAssetHierarchyType.Case;
            flowInfo.Title = model.Title;
            flowInfo.Description = model.Description;
            flowInfo.DateCreation = new DapperDateTimeOffset(model.CreatedAt.UtcDateTimeAsUtcOffset());
            flowInfo.DateModify = new DapperDateTimeOffset(model.ModifiedAt.UtcDateTimeAsUtcOffset());
            // The flowchart must be present, because its id links the flow to its chart.
            flowInfo.FlowchartId = model.Flowchart.Id;
            flowInfo.VideoRecording = (PrineRo.Entities.Settings.Enums.VideoRecordingEnum)model.VideoRecording;
            flowInfo.EnvironmentId = model.PreviewEnvironmentId;
            flowInfo.IsFailedUnlessPassed = model.IsFailedUnlessPassed;
            // TimeOut is copied straight in as a number of seconds, with no conversion.
            flowInfo.TimeoutSeconds = model.TimeOut;
            
            return flowInfo;
        }

        /// <summary>
        /// Case-to-flow vocabulary; the capitalised and lower-case forms are listed apart, so
        /// matching is case-sensitive.
        /// </summary>
        public static Dictionary<string, string> ReplaceWords = new Dictionary<string, string>
        {
            { "Cases", "Flows" },
            { "Case", "Flow" },
            { "case", "flow" },
            { "cases", "flows" },
        };
    }
}
