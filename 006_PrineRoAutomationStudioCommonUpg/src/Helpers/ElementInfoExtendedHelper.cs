using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Force.DeepCloner.Helpers;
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
            return ToExtended<DesktopElementInfo, DesktopElementInfoExtended, DesktopStrategyHolder>(info, info.StrategyListSource);
        }

        public static WebElementInfoExtended ConvertToExtended(this WebElementInfo info)
        {
            return ToExtended<WebElementInfo, WebElementInfoExtended, WebStrategyHolder>(info, info.StrategyListSource);
        }

        private static TExtended ToExtended<TInfo, TExtended, THolder>(TInfo info, byte[] strategyListSource)
            where TInfo : IStrategyOwnerAsset<THolder>
            where TExtended : TInfo, IStrategyOwnerAssetExtended<THolder>, new()
            where THolder : StrategyHolder, new()
        {
            // Copies the shared properties onto a new extended object. The strategy members are
            // then set from the list source.
            var extended = info.DuckShallowCopyProperties(new TExtended());
            // Holders get new ids on every call, so converting the same element twice gives
            // different holder ids.
            extended.StrategyHolders = ToHolders<THolder>(strategyListSource, info.Id, out var selected);
            extended.SelectedStrategyHolder = selected;
            // Guid.Empty when the source holds no strategies.
            extended.SelectedStrategyId = selected?.Id ?? Guid.Empty;
            return extended;
        }

        private static List<THolder> ToHolders<THolder>(byte[] strategyListSource, Guid elementId, out THolder selected)
            where THolder : StrategyHolder, new()
        {
            var strategies = new JArray();
            // A null or empty source gives no holders and no selection.
            if (strategyListSource != null && strategyListSource.Length > 0)
            {
                // A byte order mark, if present, picks the encoding and does not reach the parser.
                using (var reader = new StreamReader(new MemoryStream(strategyListSource), Encoding.UTF8, true))
                {
                    // JArray.Parse throws when the text is not a JSON array.
                    strategies = JArray.Parse(reader.ReadToEnd());
                }
            }

            // StrategySource is written back in compact form, so its bytes can differ from the
            // source text.
            var holders = strategies.Select((strategy, i) => new THolder
            {
                Id = Guid.NewGuid(),
                ElementId = elementId,
                ListIndex = i,
                StrategySource = Encoding.UTF8.GetBytes(strategy.ToString(Formatting.None))
            }).ToList();

            // When no strategy is marked, FirstOrDefault yields the default tuple with i = 0, so
            // the first holder is chosen. With no strategies, ElementAtOrDefault gives null.
            var selectedIndex = strategies.Select((strategy, i) => (strategy, i))
                .FirstOrDefault(b => b.strategy["IsSelectedForExecute"]?.Value<bool>() == true).i;
            selected = holders.ElementAtOrDefault(selectedIndex);
            return holders;
        }
    }
}
