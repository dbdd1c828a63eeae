using System;
using System.Collections.Generic;
using PrineRo.Common.Constants;
using PrineRo.Entities.UIElements.Strategy;

namespace PrineRo.Entities.UIElements.Desktop
{
    /// <summary>
    /// A desktop UI element; Fields, SupportedMethods and the strategies are stored in their own tables.
    /// </summary>
    public class DesktopElementInfo : Asset, IStrategyOwnerAsset<DesktopStrategyHolder>
    {
        /// <summary>
        /// Should match SelectedStrategyHolder.Id when the holder is loaded; the holder may be null
        /// while this is set.
        /// </summary>
        public Guid SelectedStrategyId { get; set; }

        public double ClickPointX { get; set; }

        public double ClickPointY { get; set; }

        public double InspectedHight { get; set; }

        public double InspectedWidth { get; set; }

        public bool HasImage { get; set; }

        public Guid RawId { get; set; }

        public DesktopElementPatternMethod DefaultMethod { get; set; }

        public byte[] StrategyListSource { get; set; }

        public DesktopStrategyHolder SelectedStrategyHolder { get; set; }

        public List<DesktopDynamicFieldEntity> Fields { get; set; }

        public List<DesktopElementPatternMethodEntity> SupportedMethods { get; set; }
    }

    /// <summary>
    /// A desktop element with all of its strategy holders loaded.
    /// </summary>
    public class DesktopElementInfoExtended : DesktopElementInfo, IStrategyOwnerAssetExtended<DesktopStrategyHolder>
    {
        /// <summary>
        /// Holders of all strategies; each ListIndex gives its place in the list.
        /// </summary>
        public List<DesktopStrategyHolder> StrategyHolders { get; set; }

        /// <summary>
        /// Copies every DesktopElementInfo field and drops StrategyHolders. Lists, the holder and
        /// the byte array are shared, not copied, so changing them changes both objects. A new
        /// field must be added here too.
        /// </summary>
        public DesktopElementInfo ReduceToElementInfo()
        {
            return new DesktopElementInfo
            {
                Id = Id,
                IsDeleted = IsDeleted,
                DateCreation = DateCreation,
                DateModify = DateModify,
                Title = Title,
                Description = Description,
                Type = Type,
                SelectedStrategyId = SelectedStrategyId,
                ClickPointX = ClickPointX,
                ClickPointY = ClickPointY,
                InspectedHight = InspectedHight,
                InspectedWidth = InspectedWidth,
                HasImage = HasImage,
                RawId = RawId,
                DefaultMethod = DefaultMethod,
                StrategyListSource = StrategyListSource,
                SelectedStrategyHolder = SelectedStrategyHolder,
                Fields = Fields,
                SupportedMethods = SupportedMethods
            };
        }
    }

    public class DesktopStrategyHolder : StrategyHolder
    {
    }

    public class DesktopDynamicFieldEntity : DynamicFieldEntity
    {
    }

    /// <summary>
    /// One supported pattern method per row; the same shape as DesktopPatternMethodRevision.
    /// </summary>
    public class DesktopElementPatternMethodEntity : BaseAsset, IElementItemEntity
    {
        public Guid ElementId { get; set; }

        public DesktopElementPatternMethod Method { get; set; }
    }
}
