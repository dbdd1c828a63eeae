using PrineRo.Entities.RevisionHistory;

namespace PrineRo.Entities.Helpers
{
    public static class RevisionCommentGenerator
    {
        /// <summary>
        /// The default revision comment, e.g. "FlowInfo \"Login\" saved" or "FlowInfo \"Login\" restored".
        /// </summary>
        public static string GetAssetComment<T>(RevisionHistoryOperationType? operationType, string assetTitle)
        {
            var operation = operationType?.ToString().ToLowerInvariant() ?? "saved";
            return $"{typeof(T).Name} \"{assetTitle}\" {operation}";
        }

        /// <summary>
        /// The title of a titled asset, else its id.
        /// </summary>
        public static string GetAssetTitle(this IBaseAsset asset, RevisionHistoryOperationType operationType)
        {
            return (asset as IAssetEntity)?.Title ?? asset.Id.ToString();
        }
    }
}
