using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Input;
using PrineRo.Common.Extensions;
using Newtonsoft.Json.Linq;

namespace PrineRo.AutomationStudio.Common.UpgradeTools.FlowchartWorkers
{
    /// <summary>
    /// Rewrites hotkey tokens inside tokenized text so each key name becomes its converted,
    /// upper-cased form; text outside "%%" tokens is kept as is.
    /// </summary>
    internal class FlowchartUpgradeWorkerV202 : FlowchartUpgradeWorkerBase, IUpgradeWorker
    {
        public FlowchartUpgradeWorkerV202()
        {
            Version = new Version(2, 02);
        }

        #region IUpgradeWorker Implementation

        public Version Version { get; }

        public void Upgrade(JToken rootToken)
        {
            UpdateTypeTextProperties(rootToken);
        }

        #endregion

        #region Private Methods

        private void UpdateTypeTextProperties(JToken rootToken)
        {
            foreach (var property in GetTypeTextFlowProperties(rootToken))
            {
                var editorValueToken = property["EditorValue"];

                if (editorValueToken != null && editorValueToken.Type != JTokenType.Null)
                {
                    var value = (editorValueToken["Value"] as JValue)?.Value?.ToString();

                    if (!string.IsNullOrEmpty(value))
                    {
                        // Splits the text into runs, where "%%...%%" segments come out as their
                        // own tokens next to plain text.
                        var tokens = value.SplitTokens("%%");

                        if (tokens.Any())
                        {
                            var v2Length = "%%".Length;

                            var str = new StringBuilder();
                            foreach (var token in tokens)
                            {
                                // Needs more than four characters so there is at least one
                                // character between the two "%%" markers; "%%%%" is copied through
                                // unchanged.
                                if (token.Length > 4 && token.SurroundedBy("%%", StringComparison.OrdinalIgnoreCase))
                                {
                                    var v2Token = new StringBuilder("%%");

                                    // Strips both markers: "%%Ctrl+A%%" (length 10) gives
                                    // "Ctrl+A", from index 2 with length 10 - 4 = 6.
                                    var tempStr = token.Substring(v2Length, token.Length - (v2Length * 2));

                                    foreach (var partialHotKey in tempStr.Split(new[] { "+" }, StringSplitOptions.None))
                                    {
                                        // Only names that parse as a Key are converted; anything
                                        // else, including an empty part from "++", is copied
                                        // verbatim.
                                        // A single digit names its digit key ("1" is Key.D1);
                                        // other numbers are no key names.
                                        var keyName = partialHotKey.Length == 1 && char.IsDigit(partialHotKey[0]) ? "D" + partialHotKey : partialHotKey;
                                        if (!int.TryParse(keyName, out _) && Enum.TryParse(keyName, true, out Key key))
                                        {
                                            var keyboardKey = Helpers.KeyboardKeyHelper.Convert(key);

                                            // A recognised key that converts to null is dropped,
                                            // but its "+" separator is still appended.
                                            if (keyboardKey != null)
                                            {
                                                v2Token.Append(keyboardKey.ToString().ToUpper());
                                            }
                                        }
                                        else
                                        {
                                            v2Token.Append(partialHotKey);
                                        }

                                        v2Token.Append("+");
                                    }
                                    var length = "+".Length;
                                    // Removes the trailing "+" added after the last part; Split
                                    // always yields at least one part, so there is always one to
                                    // remove.
                                    v2Token.Remove(v2Token.Length - length, length);

                                    v2Token.Append("%%");

                                    str.Append(v2Token);
                                }
                                else 
                                {
                                    str.Append(token);
                                }
                            }

                            ((JValue)editorValueToken["Value"]).Value = str.ToString();
                        }
                    }
                }
            }
        }

        private IEnumerable<JToken> GetTypeTextFlowProperties(JToken rootToken)
        {
            return GetTokenObjectByPropertyValue(rootToken, "$type", "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.TokenizedTextFlowProperty, PrineRo.Models", true);
        }

        #endregion
    }
}
