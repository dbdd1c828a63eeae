using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace PrineRo.Common.Extensions
{
    public static class DictionaryExtensions
    {
        public static TValue GetOrElse<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue orElse)
        {
            return dictionary.TryGetValue(key, out var value) ? value : orElse;
        }

        /// <summary>
        /// The value stored under the key, or the default when there is none.
        /// </summary>
        public static TValue TryGetValue<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
        {
            return dictionary.GetOrElse(key, default(TValue));
        }

        /// <summary>
        /// The values stored under those keys that are present, in key order.
        /// </summary>
        public static List<TValue> TryFindValues<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, IEnumerable<TKey> keys)
        {
            return keys.Where(dictionary.ContainsKey).Select(key => dictionary[key]).ToList();
        }

        /// <summary>
        /// Adds the pairs whose keys are not present yet; existing values are kept.
        /// </summary>
        public static void TryAddRange<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, IEnumerable<KeyValuePair<TKey, TValue>> pairs)
        {
            foreach (var pair in pairs)
            {
                dictionary.TryAdd(pair.Key, pair.Value, false);
            }
        }

        /// <summary>
        /// Wraps the dictionary without copying it, so later changes to it show through.
        /// </summary>
        public static ReadOnlyDictionary<TKey, TValue> AsReadOnly<TKey, TValue>(this IDictionary<TKey, TValue> dictionary) => new ReadOnlyDictionary<TKey, TValue>(dictionary);

        /// <summary>
        /// Returns false only when the key exists and replaceIfExist is false. A replacement also
        /// returns true.
        /// </summary>
        public static bool TryAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value, bool replaceIfExist = true)
        {
            if (!dictionary.ContainsKey(key))
            {
                dictionary.Add(key, value);
                return true;
            }

            if (!replaceIfExist)
            {
                return false;
            }

            dictionary[key] = value;
            return true;
        }

        public static bool TryAddItem<TKey, TValue>(this IDictionary dictionary, TKey key, TValue value, bool replaceIfExist = true)
        {
            if (!dictionary.Contains(key))
            {
                dictionary.Add(key, value);
                return true;
            }

            if (!replaceIfExist)
            {
                return false;
            }

            dictionary[key] = value;
            return true;
        }

        /// <summary>
        /// Creates an empty list the first time a key is seen. With addEvenIfExist false, a value
        /// already in that key's list is skipped.
        /// </summary>
        public static bool TryAdd<TKey, TValue>(this IDictionary<TKey, List<TValue>> dictionary, TKey key, TValue value, bool addEvenIfExist = true)
        {
            if (!dictionary.ContainsKey(key))
            {
                dictionary.Add(key, new List<TValue>());
            }

            if (!addEvenIfExist && dictionary[key].Contains(value))
            {
                return false;
            }

            dictionary[key].Add(value);
            return true;
        }

        public static bool TryAdd<TKey, TValue>(this ConcurrentDictionary<TKey, List<TValue>> dictionary, TKey key, TValue value, bool addEvenIfExist = true)
        {
            // Only the creation of the list goes through the concurrent dictionary. The List
            // itself is changed under a lock on that list.
            _ = dictionary.TryAdd(key, new List<TValue>());
            var list = dictionary[key];

            lock (list)
            {
                if (!addEvenIfExist && list.Contains(value))
                {
                    return false;
                }

                list.Add(value);
                return true;
            }
        }

        public static void Remove<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, Func<KeyValuePair<TKey, TValue>, bool> predicat)
        {
            // Keys are collected with ToList first, so the dictionary is not changed while it is
            // being enumerated.
            foreach (var key in dictionary.Where(predicat).Select(x => x.Key).ToList())
            {
                dictionary.Remove(key);
            }
        }
    }
}
