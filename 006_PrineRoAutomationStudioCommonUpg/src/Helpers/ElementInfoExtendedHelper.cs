using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PrineRo.Entities.UIElements.Desktop;
using PrineRo.Entities.UIElements.Strategy;
using PrineRo.Entities.UIElements.Web;

namespace PrineRo.AutomationStudio.Common.Helpers
{
    /// <summary>
    /// Gives an element one strategy holder per strategy of its StrategyListSource, in list order;
    /// the selected holder is the first strategy marked IsSelectedForExecute, else the first one.
    /// </summary>
    public static class ElementInfoExtendedHelper
    {
        public static DesktopElementInfoExtended ConvertToExtended(this DesktopElementInfo info)
        {
            var holders = ToHolders<DesktopStrategyHolder>(info.StrategyListSource, info.Id, out var selected);
            return new DesktopElementInfoExtended
            {
                Id = info.Id,
                IsDeleted = info.IsDeleted,
                DateCreation = info.DateCreation,
                DateModify = info.DateModify,
                Title = info.Title,
                Description = info.Description,
                Type = info.Type,
                SelectedStrategyId = selected?.Id ?? Guid.Empty,
                ClickPointX = info.ClickPointX,
                ClickPointY = info.ClickPointY,
                InspectedHight = info.InspectedHight,
                InspectedWidth = info.InspectedWidth,
                HasImage = info.HasImage,
                RawId = info.RawId,
                DefaultMethod = info.DefaultMethod,
                StrategyListSource = info.StrategyListSource,
                SelectedStrategyHolder = selected,
                StrategyHolders = holders,
                Fields = info.Fields,
                SupportedMethods = info.SupportedMethods
            };
        }

        public static WebElementInfoExtended ConvertToExtended(this WebElementInfo info)
        {
            var holders = ToHolders<WebStrategyHolder>(info.StrategyListSource, info.Id, out var selected);
            return new WebElementInfoExtended
            {
                Id = info.Id,
                IsDeleted = info.IsDeleted,
                DateCreation = info.DateCreation,
                DateModify = info.DateModify,
                Title = info.Title,
                Description = info.Description,
                Type = info.Type,
                SelectedStrategyId = selected?.Id ?? Guid.Empty,
                Uri = info.Uri,
                HasImage = info.HasImage,
                RawId = info.RawId,
                StrategyListSource = info.StrategyListSource,
                SelectedStrategyHolder = selected,
                StrategyHolders = holders,
                Fields = info.Fields
            };
        }

        private static List<THolder> ToHolders<THolder>(byte[] strategyListSource, Guid elementId, out THolder selected)
            where THolder : StrategyHolder, new()
        {
            var strategies = new JArray();
            if (strategyListSource != null && strategyListSource.Length > 0)
            {
                using (var reader = new StreamReader(new MemoryStream(strategyListSource), Encoding.UTF8, true))
                {
                    strategies = JArray.Parse(reader.ReadToEnd());
                }
            }

            var holders = strategies.Select((strategy, i) => new THolder
            {
                Id = Guid.NewGuid(),
                ElementId = elementId,
                ListIndex = i,
                StrategySource = Encoding.UTF8.GetBytes(strategy.ToString(Formatting.None))
            }).ToList();

            var selectedIndex = strategies.Select((strategy, i) => (strategy, i))
                .FirstOrDefault(b => b.strategy["IsSelectedForExecute"]?.Value<bool>() == true).i;
            selected = holders.ElementAtOrDefault(selectedIndex);
            return holders;
        }
    }
}
