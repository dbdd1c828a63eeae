using System.Collections.Generic;
using System.Linq;

namespace PrineRo.Models.Models.LDataTypes
{
    public static class LSignalExtensions
    {
        /// <summary>
        /// Unwraps a typed value to a plain object; a null signal gives null.
        /// </summary>
        public static object ToObject(this LSignal lSignal)
        {
            if (lSignal is LImage)
                return (lSignal as LImage).Value;
            if (lSignal is LFile)
                return (lSignal as LFile).Value;
            if (lSignal is LNumber)
                return (lSignal as LNumber).Value;
            if (lSignal is LText)
                return (lSignal as LText).Value;
            if (lSignal is LTime)
                return (lSignal as LTime).Value;
            if (lSignal is LDate)
                return (lSignal as LDate).Value;
            if (lSignal is LDateTime)
                return (lSignal as LDateTime).Value;
            if (lSignal is LArea)
                return (lSignal as LArea).Value;
            if (lSignal is LBoolean)
                return (lSignal as LBoolean).Value;
            if (lSignal is LPosition)
                return (lSignal as LPosition).Value;
            // Only the element's Id is returned, not the element itself.
            if (lSignal is LWebElement)
                return (lSignal as LWebElement).Value.Id;
            if (lSignal is LCodeCSharp)
                return (lSignal as LCodeCSharp).Value;
            // Lists become object arrays, recursing into nested lists.
            if (lSignal is LList)
                return GetObjectsFromLSignalList((lSignal as LList).Value);

            return lSignal?.Value;
        }

        /// <summary>
        /// Null items and items converting to null are dropped, so [1, null, 2] gives a two-element
        /// array; a null list gives an empty array.
        /// </summary>
        public static object[] GetObjectsFromLSignalList(List<LSignal> list)
        {
            var items = new List<object>();
            list?.ForEach(s =>
            {
                var item = s.ToObject();
                if (item != null)
                    items.Add(item);

            });
            return items.ToArray();
        }
    }
}
