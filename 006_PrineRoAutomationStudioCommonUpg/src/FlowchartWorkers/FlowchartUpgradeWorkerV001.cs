using System;
using Newtonsoft.Json.Linq;

namespace PrineRo.AutomationStudio.Common.UpgradeTools.FlowchartWorkers
{
    /// <summary>
    /// Upgrade does nothing here; the migration helpers below are not called from it.
    /// </summary>
    internal class FlowchartUpgradeWorkerV001 : FlowchartUpgradeWorkerBase, IUpgradeWorker
    {
        public FlowchartUpgradeWorkerV001()
        {
            Version = new Version(1, 4);
        }

        #region IUpgradeWorker Implementation

        public Version Version { get; }

        public void Upgrade(JToken rootToken)
        {
        }

        #endregion

        #region Private Methods

        private static void MigrateMouseButtonSelector(JToken rootToken)
        {
            foreach(var property in GetTokenObjectByPropertyValue(rootToken, "$type", "PrineRo.Common.Models.FlowProperties.MouseButtonSelectorFlowPropertyM, PrineRo.Common", true))
            {
                if(property["Title"]?.Value<string>() != "Button")
                {
                    continue;
                }
                // DictionaryKey is appended as the object's last property before the old values
                // are cleared and the type is changed.
                property.Last.AddAfterSelf(new JProperty("DictionaryKey", "MouseButtons"));
                property["DefaultValue"] = null;
                property["PropertyValue"] = null;
                property["EditorValue"] = null;
                property["$type"] = "PrineRo.Common.Models.FlowProperties.DataTypeFlowProperties.DictionaryFlowProperty, PrineRo.Common";
            }
        }

        private static void MigrateList(JToken rootToken, string type, string title, string dictionaryKey)
        {
            foreach (var property in GetTokenObjectByPropertyValue(rootToken, "$type", type, true))
            {
                if(property["Title"]?.Value<string>() != title)
                {
                    continue; 
                }

                var editorValToken = property["EditorValue"];
                // Reads the "$ref" before the type changes so the referenced object can still be
                // found afterwards.
                var idToken = editorValToken != null && editorValToken.HasValues ? editorValToken["$ref"] : null;
                property.Last.AddAfterSelf(new JProperty("DictionaryKey", dictionaryKey));
                property["DefaultValue"] = null;
                property["$type"] = "PrineRo.Common.Models.FlowProperties.DataTypeFlowProperties.DictionaryFlowProperty, PrineRo.Common";

                if (idToken != null)
                {
                    // Inlines the objects that pointed at the former editor value in place of
                    // their references.
                    ReplaceRefObjects(rootToken, GetTokenObjectById(rootToken, idToken.Value<string>()));
                }
            }
        }

        #endregion
    }
}
