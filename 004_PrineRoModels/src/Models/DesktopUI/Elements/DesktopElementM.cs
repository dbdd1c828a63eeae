using System.Collections.Generic;
using System.Windows;
using PrineRo.Common.Constants;
using PrineRo.Models.Models.Abstractions.Elements;
using Newtonsoft.Json;

namespace PrineRo.Models.Models.DesktopUI.Elements
{
    public class DesktopElementM : BaseElementM
    {
        public DesktopElementFindExpressionM FindCondition { get; set; }

        /// <summary>
        /// These read through FindCondition and are not serialized separately. If FindCondition is
        /// null, reading them throws.
        /// </summary>
        [JsonIgnore]
        public override IEnumerable<BaseItemDynamicFieldsModel> Fields => FindCondition.Fields;

        [JsonIgnore]
        public IReadOnlyList<DesktopElementPatternMethod> SupportedMethods => FindCondition.SupportedMethods;

        public Point ClickPoint { get; set; }

        // ReSharper disable once UnusedMember.Global
        [JsonIgnore]
        public Size InspectedSize => FindCondition.InspectedSize;

        public DesktopElementPatternMethod DefaultMethod { get; set; }
    }
}
