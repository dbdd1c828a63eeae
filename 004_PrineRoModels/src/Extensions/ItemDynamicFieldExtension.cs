using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PrineRo.Common.Abstractions;
using PrineRo.Common.Extensions;

namespace PrineRo.Models.Extensions
{
    /// <summary>
    /// Class ItemDynamicFieldExtension.
    /// </summary>
    public static class ItemDynamicFieldExtension
    {

        /// <summary>
        /// Replaces the fields by value.
        /// </summary>
        /// <param name="tokenizedValue">The tokenized value.</param>
        /// <param name="fields">The fields.</param>
        /// <param name="wrap">The wrap.</param>
        /// <returns>System.String.</returns>
        public static string ReplaceFieldsByValue(this String tokenizedValue, IReadOnlyList<IDynamicFieldsModel> fields, String wrap = "##")
        {

            StringBuilder sb = new StringBuilder();
            // A null input is treated as empty, so the result is an empty string rather than an
            // exception.
            var tokens = (tokenizedValue ?? String.Empty).SplitTokens(wrap);
            foreach (string t in tokens)
            {
                // Only tokens that begin and end with the wrap are looked up; all other text is
                // copied unchanged, keeping its order.
                sb.Append(t.SurroundedBy(wrap, StringComparison.OrdinalIgnoreCase) ? GetFieldValue(t, fields, wrap) : t);
            }

            return sb.ToString();

        }
        /// <summary>
        /// Gets the field value.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="fields">The fields.</param>
        /// <param name="wrap">The wrap.</param>
        /// <returns>System.String.</returns>
        private static string GetFieldValue(string token, IReadOnlyList<IDynamicFieldsModel> fields, String wrap)
        {
            int wrapLength = wrap.Length;
            // Strips one wrap from each end, e.g. "##Name##" with "##" gives "Name"; the token
            // must be at least two wraps long.
            var tokenString = token.Substring(wrapLength, token.Length - (wrapLength * 2));
            // Title match is exact and case-sensitive, and the first match wins; an unknown title
            // yields null, which Append adds as nothing, so the placeholder disappears.
            return fields.FirstOrDefault(c => c.Title == tokenString)?.DefaultValue;
        }

        /// <summary>
        /// Removes the field.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="field">The field.</param>
        /// <param name="wrap">The wrap.</param>
        /// <returns>System.String.</returns>
        public static string RemoveField(this String source, String field, String wrap = "##")
        {
            StringBuilder sb = new StringBuilder();
            var tokens = (source ?? String.Empty).SplitTokens(wrap);
            foreach (string t in tokens)
            {
                // Every occurrence is dropped, and the comparison is ordinal and case-sensitive,
                // unlike the wrap test used when filling values.
                if (t != field.ToField(wrap))
                    sb.Append(t);
            }
            return sb.ToString();
        }


        /// <summary>
        /// Replaces the field.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="oldField">The old field.</param>
        /// <param name="newField">The new field.</param>
        /// <param name="wrap">The wrap.</param>
        /// <returns>System.String.</returns>
        public static string ReplaceField(this String source, String oldField, String newField, String wrap = "##")
        {
            StringBuilder sb = new StringBuilder();
            var tokens = (source ?? String.Empty).SplitTokens(wrap);
            foreach (string t in tokens)
            {
                // Renames every exact, case-sensitive match; the surrounding text is kept as is.
                if (t == oldField.ToField(wrap))
                    sb.Append(newField.ToField(wrap));
                else
                    sb.Append(t);

            }
            return sb.ToString();
        }
        /// <summary>
        /// To the field.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="wrap">The wrap.</param>
        /// <returns>System.String.</returns>
        private static string ToField(this String name, String wrap)
        {
            return wrap + name + wrap;
        }


    }
}
