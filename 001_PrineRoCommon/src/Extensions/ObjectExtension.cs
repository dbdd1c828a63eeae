using System;
using Force.DeepCloner;
using PrineRo.Common.Helpers;

namespace PrineRo.Common.Extensions
{
    public static class ObjectExtension
    {
        /// <summary>
        /// Round-trips through JSON, so only what JsonHelper serializes and reads back survives the
        /// copy.
        /// </summary>
        public static T DeepCopy<T>(this T obj) => JsonHelper.Deserialize<T>(JsonHelper.SerializeWithoutIndentation(obj));

        public static object DeepCopy(this object obj, Type objectType) => JsonHelper.Deserialize(JsonHelper.SerializeWithoutIndentation(obj), objectType);

        /// <summary>
        /// Clones in memory with DeepCloner instead of going through JSON.
        /// </summary>
        public static T DeepCopy2<T>(this T obj) => DeepClonerExtensions.DeepClone(obj);
    }
}
