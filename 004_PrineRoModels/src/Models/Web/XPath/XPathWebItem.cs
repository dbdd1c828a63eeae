using System.Collections.Generic;
using System.Linq;
using PrineRo.Common.Extensions;
using PrineRo.Models.Constants;
using PrineRo.Models.Models.Web.XPath.AxisSpecifiers;

namespace PrineRo.Models.Models.Web.XPath
{
    /// <summary>
    /// Represents <see cref="XPathWebItem" /> object which is builder between strongly and weakly typed locator.
    /// </summary>
    public class XPathWebItem : XBase, PrineRo.Entities.UIElements.Strategy.IStrategy
    {
        /// <summary>
        /// Specifiers starts as an empty list so callers can add to it directly. ChildBased is the
        /// default strategy.
        /// </summary>
        public XPathWebItem()
        {
            Specifiers = new List<XSpecifierBase>();
            StrategyType = InspectStrategyType.ChildBased;
        }

        public InspectStrategyType StrategyType { get; set; }
        public string Occurence { get; set; }
        public List<XSpecifierBase> Specifiers { get; set; }
        /// <summary>
        /// Gets or sets value that indicates whether the xpath item should be executed.
        /// </summary>
        public bool IsSelectedForExecute { get; set; }

        /// <summary>
        /// Gets or sets value that indicates whether the element located within the shadow DOM.
        /// </summary>
        public bool HasShadowDom { get; set; }

        public bool IsContainsFrameSpecifier
        {
            get
            {
                // The last specifier is left out, so a locator that only ends in a frame or shadow
                // host does not count as crossing one.
                return Specifiers
                    .Except(new List<XSpecifierBase>{Specifiers.LastOrDefault()})
                    .Any(c => c.IsFrameOrObject || c.HasShadowDom);
            }
        }

        /// <summary>
        /// Replace dynamic fields with its values.
        /// </summary>
        /// <param name="fields"></param>
        public void ReplaceFieldsByValue(IReadOnlyList<WebItemDynamicFieldsModel> fields)
        {
            // Null specifiers in the list are skipped rather than throwing.
            Specifiers.ForEach(c => c?.ReplaceFieldsByValue(fields));
        }

        /// <summary>
        /// Returns the xpath format in absolute path.
        /// </summary>
        /// <returns></returns>
        public override string ToXPathString()
        {
            // Specifier strings are joined with no separator, so each one must carry its own axis
            // step.
            return SetOccurence(string.Join("", Specifiers.Select(c => c.ToXPathString())) ?? "", Occurence);
        }

        /// <summary>
        /// Returns the xpath format in relative path.
        /// </summary>
        /// <returns></returns>
        public string ToLocalXPathString()
        {
            // The leading dot makes the result relative to the current element. For example "//li"
            // becomes ".//li".
            return SetOccurence("." + string.Join("", Specifiers.Select(c => c.ToXPathString())), Occurence);
        }

        /// <summary>
        /// Sets the occurrence to the xpath string.
        /// </summary>
        /// <param name="xpath"></param>
        /// <param name="occurence"></param>
        /// <returns></returns>
        public static string SetOccurence(string xpath, string occurence)
        {
            // Wraps the whole path so the index applies to the full match set. For example "//div"
            // with "2" gives "(//div)[2]". Nothing is added when the occurrence is blank or "0",
            // or when the xpath is blank.
            if (occurence.NotIsNullOrWhiteSpace() && xpath.NotIsNullOrWhiteSpace() && !occurence.Equals(
                    "0"))
            {
                xpath = $"({xpath})[{occurence}]";
            }

            return xpath ?? "";
        }

        public static string SetOccurence(string xpath, int? occurence)
        {
            // Null or 0 returns xpath unchanged, even when it is null. The string overload returns
            // "" for a null xpath.
            if (occurence == null || occurence == 0)
            {
                return xpath;
            }

            return SetOccurence(xpath, occurence?.ToString());
        }

        /// <summary>
        /// Returns collection of XPathWebItems based on frame tag name.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<XPathWebItem> ToXPathFrameSequence()
        {
            // Only StrategyType is carried into each segment.
            var item = new XPathWebItem {StrategyType = StrategyType};

            var specifiersCount = Specifiers.Count;
            foreach (var spec in Specifiers)
            {
                item.Specifiers.Add(spec);

                // A segment ends after each frame, object or shadow-host specifier, except the
                // last specifier. For example [div, iframe, span] yields [div, iframe] and then
                // [span].
                if (spec.IsFrameOrObject || spec.HasShadowDom)
                {
                    if (Specifiers.IndexOf(spec) < specifiersCount - 1)
                    {
                        // The segment records whether its boundary is a shadow host. The final
                        // segment keeps false.
                        item.HasShadowDom = spec.HasShadowDom;
                        yield return item;
                        item = new XPathWebItem {StrategyType = StrategyType};
                    }
                }
            }

            // Always yields the remaining segment. An empty Specifiers list gives one empty item.
            yield return item;
        }

        /// <summary>
        /// Returns new <see cref="XPathWebItem"/> with puts passed string xpath into <see cref="XSpecifierXPath"/>.
        /// </summary>
        /// <param name="xpath"></param>
        /// <returns></returns>
        public static XPathWebItem XPathStringItem(string xpath)
        {
            var item = new XPathWebItem();
            var xpathSpec = new XSpecifierXPath(xpath);
            item.Specifiers.Add(xpathSpec);

            return item;
        }

        /// <summary>
        /// Returns sequence of parent based xpath queries.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<string> ToXPathParentBasedSequence()
        {
            var xpaths = new List<string>();

            return xpaths;
        }

        /// <summary>
        /// Represents current object copy.
        /// </summary>
        /// <returns></returns>
        public XPathWebItem GetCopy()
        {
            return this.DeepCopy2();
        }
    }
}
