using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.Common.Extensions
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// Keeps the first item of each key, in source order.
        /// </summary>
        public static IEnumerable<T> DistinctBy<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
        {
            var seen = new HashSet<TKey>();
            foreach (var item in source)
            {
                if (seen.Add(keySelector(item)))
                {
                    yield return item;
                }
            }
        }

        public static bool NotIsNullOrEmpty<T>(this IEnumerable<T> source)
        {
            return source != null && source.Any();
        }

        /// <summary>
        /// An empty source gives TimeSpan.Zero. A total past TimeSpan's range throws
        /// OverflowException.
        /// </summary>
        public static TimeSpan Sum<T>(this IEnumerable<T> source, Func<T, TimeSpan> selector)
        {
            return source.Aggregate(
                TimeSpan.Zero,
                (current, item) => current + selector(item));
        }

        /// <summary>
        /// The null check lives outside the iterator so it throws at the call, not at first
        /// enumeration.
        /// </summary>
        public static IEnumerable<TSource> Skip<TSource>(
            this IEnumerable<TSource> source,
            uint count)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            return SkipIterator(source, count);
        }

        static IEnumerable<TSource> SkipIterator<TSource>(
            IEnumerable<TSource> source,
            uint count)
        {
            using (var e = source.GetEnumerator())
            {
                while (count > 0 && e.MoveNext())
                {
                    count--;
                }

                // A source with fewer than count elements yields nothing.
                if (count == 0)
                {
                    while (e.MoveNext())
                    {
                        yield return e.Current;
                    }
                }
            }
        }

        /// <summary>
        /// Uses Contains, so it is a linear scan with default equality.
        /// </summary>
        public static bool TryAdd<TValue>(this List<TValue> collection, TValue value)
        {
            if (collection.Contains(value))
            {
                return false;
            }

            collection.Add(value);
            return true;
        }

        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (T element in source)
            {
                action(element);
            }
        }

        /// <summary>
        /// A duplicate key throws ArgumentException, and the pairs added before it stay in
        /// destination.
        /// </summary>
        public static void AddRange<TKey, TValue>(this Dictionary<TKey, TValue> destination, Dictionary<TKey, TValue> source)
        {
            source.ForEach(pair => { destination.Add(pair.Key, pair.Value); });
        }

        public static ISet<T> ToSet<T>(this IEnumerable<T> source)
        {
            var result = new HashSet<T>();
            foreach (T item in source)
            {
                result.Add(item);
            }
            return result;
        }

        /// <summary>
        /// Flattens with the first index varying fastest. A [2,3] array gives
        /// [0,0],[1,0],[0,1],[1,1],[0,2],[1,2].
        /// </summary>
        public static T[] ToSingle<T>(this T[,] array)
        {
            int xLength = array.GetLength(0);
            int yLength = array.GetLength(1);

            int j = 0;
            var result = new T[xLength * yLength];
            for (int y = 0; y < yLength; y++)
            {
                for (int x = 0; x < xLength; x++)
                {
                    result[j] = array[x, y];
                    j++;
                }
            }

            return result;
        }

        /// <summary>
        /// Every row is read to the first row's length. Longer rows are cut, shorter rows throw,
        /// and an empty outer array throws.
        /// </summary>
        public static T[] ToSingle<T>(this T[][] array)
        {
            int xLength = array[0].Length;
            int yLength = array.Length;

            int j = 0;
            var result = new T[xLength * yLength];
            for (int y = 0; y < yLength; y++)
            {
                for (int x = 0; x < xLength; x++)
                {
                    result[j] = array[y][x];
                    j++;
                }
            }

            return result;
        }

        /// <summary>
        /// Removes one occurrence per item in source, the first match each time.
        /// </summary>
        public static void RemoveRange<T>(this List<T> destination, IEnumerable<T> source)
        {
            source.ForEach(item => { destination.Remove(item); });
        }

        /// <summary>
        /// Treats both sequences as multisets: order is ignored but duplicate counts must match.
        /// Two nulls count as equivalent.
        /// </summary>
        public static bool AreEquivalent<T>(this IEnumerable<T> source, IEnumerable<T> compareTo)
        {
            if (source == null)
            {
                return compareTo == null;
            }

            if (compareTo == null)
            {
                return false;
            }

            if (ReferenceEquals(source, compareTo))
            {
                return true;
            }

            var first = source as ICollection<T>;
            var second = compareTo as ICollection<T>;
            // The count shortcut applies only when both are ICollection. Otherwise the full count
            // comparison below decides.
            if (first != null && second != null && first.Count != second.Count)
            {
                return false;
            }

            if (first != null && second != null && first.Count == 0)
            {
                return true;
            }

            return !HaveMismatchedElement(source, compareTo);
        }

        private static bool HaveMismatchedElement<T>(IEnumerable<T> first, IEnumerable<T> second)
        {
            int firstNullCount;
            int secondNullCount;

            // Nulls are counted apart because a Dictionary cannot hold a null key.
            var firstElementCounts = GetElementCounts(first, out firstNullCount);
            var secondElementCounts = GetElementCounts(second, out secondNullCount);

            if (firstNullCount != secondNullCount || firstElementCounts.Count != secondElementCounts.Count)
            {
                return true;
            }

            foreach (KeyValuePair<T, int> keyValuePair in firstElementCounts)
            {
                int firstElementCount = keyValuePair.Value;
                int secondElementCount;
                // A key missing from the second set leaves secondElementCount at 0, which counts
                // as a mismatch.
                secondElementCounts.TryGetValue(keyValuePair.Key, out secondElementCount);

                if (firstElementCount != secondElementCount)
                {
                    return true;
                }
            }

            return false;
        }

        private static Dictionary<T, int> GetElementCounts<T>(IEnumerable<T> enumerable, out int nullCount)
        {
            var dictionary = new Dictionary<T, int>();
            nullCount = 0;

            foreach (T element in enumerable)
            {
                if (element == null)
                {
                    nullCount++;
                }
                else
                {
                    int count;
                    dictionary.TryGetValue(element, out count);
                    count++;
                    dictionary[element] = count;
                }
            }

            return dictionary;
        }
    }
}
