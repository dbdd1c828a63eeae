using System;
using System.Collections.Generic;
using PrineRo.Entities.UIElements.Strategy;

namespace PrineRo.Entities.UIElements.Web
{
    /// <summary>
    /// A web UI element; Fields and the strategies are stored in their own tables.
    /// </summary>
    public class WebElementInfo : Asset, IStrategyOwnerAsset<WebStrategyHolder>
    {
        public Guid SelectedStrategyId { get; set; }

        public string Uri { get; set; }

        public bool HasImage { get; set; }

        public Guid RawId { get; set; }

        public byte[] StrategyListSource { get; set; }

        public WebStrategyHolder SelectedStrategyHolder { get; set; }

        public List<WebDynamicFieldEntity> Fields { get; set; }
    }

    /// <summary>
    /// A web element with all of its strategy holders loaded.
    /// </summary>
    public class WebElementInfoExtended : WebElementInfo, IStrategyOwnerAssetExtended<WebStrategyHolder>
    {
        public List<WebStrategyHolder> StrategyHolders { get; set; }

        public WebElementInfo ReduceToElementInfo()
        {
            return new WebElementInfo
            {
                Id = Id,
                IsDeleted = IsDeleted,
                DateCreation = DateCreation,
                DateModify = DateModify,
                Title = Title,
                Description = Description,
                Type = Type,
                SelectedStrategyId = SelectedStrategyId,
                Uri = Uri,
                HasImage = HasImage,
                RawId = RawId,
                StrategyListSource = StrategyListSource,
                SelectedStrategyHolder = SelectedStrategyHolder,
                Fields = Fields
            };
        }
    }

    public class WebStrategyHolder : StrategyHolder
    {
    }

    public class WebDynamicFieldEntity : DynamicFieldEntity
    {
    }
}
