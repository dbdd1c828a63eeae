using System;
using PrineRo.Common.Extensions;
using PrineRo.Models.Models.Assets;
using PrineRo.Models.Models.Report;

namespace PrineRo.Models.Extensions
{
    /// <summary>
    /// Class AssetMExtensions.
    /// </summary>
    public static class AssetMExtensions
    {
        /// <summary>
        /// Deeps the asset copy.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source">The source.</param>
        /// <returns>T.</returns>
        public static T DeepAssetCopy<T>(this T source) where T : AssetM
        {
            // Only the exact type ReportM takes DeepCopy; any other asset type, including one
            // derived from ReportM, takes DeepCopy2, because the check uses typeof(T) rather than
            // the runtime type.
            return typeof(T) != typeof(ReportM) ? source.DeepCopy2() : source.DeepCopy();
        }
        /// <summary>
        /// Deeps the asset copy.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="type">The type.</param>
        /// <returns>System.Object.</returns>
        public static object DeepAssetCopy(object source, Type type)
        {
            // Same rule as the generic overload, but the branch follows the passed type, not
            // source's runtime type, and the ReportM copy is given that type.
            return type != typeof(ReportM) ? source.DeepCopy2() : source.DeepCopy(type);
        }
    }
}
