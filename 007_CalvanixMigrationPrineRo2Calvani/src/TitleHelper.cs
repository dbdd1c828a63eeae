using System;
using System.Collections.Generic;
using Calvanix.Migration.PrineRo2Calvanix.Entities;
using PrineRo.Common.Extensions;
using PrineRo.Logic.Helpers;
using PrineRo.Models.Models.Cases;

namespace Calvanix.Migration.PrineRo2Calvanix
{
    internal static class TitleHelper
    {
        /// <summary>
        /// A blank title falls back to the directory name taken from jsonPath.
        /// </summary>
        public static string Get(string modelTitle, string jsonPath)
        {
            var title = modelTitle;
            if (string.IsNullOrWhiteSpace(modelTitle))
                title = FileHelper.GetDirectoryNameFromFilePath(jsonPath);

            return title;
        }

        public static string Get(string title, string jsonPath, Dictionary<string, string> replacementWords,
            bool isReplaceOnlyEquallyWords = false)
        {
            title = Get(title, jsonPath);
            // A title that is still blank is returned without any replacement.
            if (string.IsNullOrWhiteSpace(title))
                return title;

            // In exact mode a title changes only when it equals a key ordinally, and then it
            // becomes that key's value. Later keys are compared against the already replaced
            // title.
            if (isReplaceOnlyEquallyWords)
                replacementWords.ForEach(r =>
                {
                    if ((title.Length == r.Key.Length) &&
                        string.CompareOrdinal(title, r.Key) == 0)
                        title = title.Replace(r.Key, r.Value);
                });
            else
                replacementWords.ForEach(r =>
                {
                    title = title.Replace(r.Key, r.Value);
                });

            return title;
        }
    }
}
