using System.Collections.Generic;
using System.Windows;
using PrineRo.Common.Constants;
using PrineRo.Models.Models.Abstractions.Elements;

namespace PrineRo.Models.Models.DesktopUI.Elements
{
    public class DesktopElementFindExpressionM : BaseElementHierarchyItemM
    {
        public DesktopElementFindExpressionM()
        {
        }

        /// <summary>
        /// The lists are stored by reference, so later changes by the caller show through this
        /// model.
        /// </summary>
        public DesktopElementFindExpressionM(List<DesktopStrategy> strategies, List<DesktopItemDynamicFieldsModel> fields, List<DesktopElementPatternMethod> supportedMethods, Size inspectedSize)
        {
            SupportedMethods = supportedMethods;
            Strategies = strategies;
            Fields = fields;
            InspectedSize = inspectedSize;
        }

        public List<DesktopStrategy> Strategies { get; set; }
        /// <summary>
        /// Exposed read-only, but the setter can replace the whole list.
        /// </summary>
        public IReadOnlyList<DesktopItemDynamicFieldsModel> Fields { get; set; }

        public IReadOnlyList<DesktopElementPatternMethod> SupportedMethods { get; set; }
        public Size InspectedSize { get; set; }
    }
}
