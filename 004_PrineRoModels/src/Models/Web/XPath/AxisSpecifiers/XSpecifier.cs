using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Common.Extensions;
using PrineRo.Common.Helpers;
using PrineRo.Models.Constants;
using PrineRo.Models.Extensions;
using PrineRo.Models.Models.Web.XPath.Expressions;

namespace PrineRo.Models.Models.Web.XPath.AxisSpecifiers
{
    /// <summary>
    /// Represents xpath axis specifier.
    /// </summary>
    public class XSpecifier : XSpecifierBase
    {
        public List<XExpression> Criterias { get; set; }
        public string Index { get; set; }

        /// <summary>
        /// Criterias stays null here, so rendering and field replacement need it assigned first.
        /// </summary>
        private XSpecifier() : base(null)
        {
        }

        /// <summary>
        /// Initializes the <see cref="XSpecifier" /> instance.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="xValue"></param>
        /// <param name="index"></param>
        public XSpecifier(XSpecifierType type, string xValue = null, string index = null) : base(null)
        {
            // A null xValue becomes "", and Criterias starts empty.
            XValue = xValue ?? string.Empty;
            Index = index;
            SpecifierType = type;
            Criterias = new List<XExpression>();
        }

        /// <summary>
        /// A non-blank index selects ChildNo, otherwise Child. This matters because the index is
        /// only emitted for the "No" types.
        /// </summary>
        public XSpecifier(string xValue, string index = null) : this(
            index.NotIsNullOrWhiteSpace()
                ? XSpecifierType.ChildNo
                : XSpecifierType.Child, xValue, index)
        {
        }

        /// <summary>
        /// Adds the specifier criteria
        /// </summary>
        /// <param name="criteria"></param>
        /// <param name="index"></param>
        public void AddCriteria(XExpression criteria, int? index = null)
        {
            if (criteria == null)
            {
                throw new ArgumentNullException(nameof(criteria));
            }

            if (index.HasValue)
            {
                // List.Insert throws ArgumentOutOfRangeException when the index is negative or
                // greater than Count.
                Criterias.Insert(index.Value, criteria);
            }
            else
            {
                Criterias.Add(criteria);
            }
        }


        /// <summary>
        /// Removes the specifier criteria
        /// </summary>
        /// <param name="criteria"></param>
        public void RemoveCriteria(XExpression criteria)
        {
            if (criteria == null)
            {
                throw new ArgumentNullException(nameof(criteria));
            }
            // Removes the first matching criterion. Does nothing when it is absent.
            Criterias.Remove(criteria);
        }

        /// <summary>
        /// Returns xpath string. 
        /// </summary>
        /// <returns></returns>
        public override string ToXPathString()
        {
            // "*", "." and ".." are not element names, so they are kept as is. Other names are
            // matched with local-name(), which ignores namespace prefixes. For example "div" gives
            // "*[local-name() = 'div']".
            var specifierString = XValue == "*" || XValue == "." || XValue == ".."
                ? XValue
                : $"*[local-name() = '{XValue}']";
            var fullstring = SpecifierType.GetSpecifier() + specifierString;

            if (Criterias.Any())
            {
                // All criteria share one bracket joined by " and ", for example "[@a and @b]".
                fullstring += GetExpressionsXPath(Criterias);
            }

            if (Index.NotIsNullOrWhiteSpace())
            {
                // The index comes after the criteria, so it picks the n-th element that already
                // passed them. It is ignored for the other specifier types.
                if (SpecifierType == XSpecifierType.ChildNo || SpecifierType == XSpecifierType.DescendedNo)
                {
                    fullstring = $"{fullstring}[{Index}]";
                }
            }

            return fullstring;
        }

        private string GetExpressionsXPath(IEnumerable<XExpression> expressions)
        {
            var sepCriteria = " and ";

            return $"[{string.Join(sepCriteria, expressions.Select(c => c.ToXPathString()))}]";
        }

        public override void ReplaceFieldsByValue(IReadOnlyList<WebItemDynamicFieldsModel> fields)
        {
            XValue = XValue?.ReplaceFieldsByValue(fields);
            // The index may also hold a placeholder. Null criteria are skipped.
            Index = Index?.ReplaceFieldsByValue(fields);
            Criterias.ForEach(c => c?.ReplaceFieldsByValue(fields));
        }
    }
}
