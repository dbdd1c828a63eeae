using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Cases.BuildingBlockUpgraders;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Entities;
using PrineRo.Base.DB;
using PrineRo.DB.Manager;
using PrineRo.DB.Manager.UnitsOfWork;
using PrineRo.Entities;
using PrineRo.Entities.BusinessEntities;
using PrineRo.Entities.Cases;
using PrineRo.Entities.Enums;
using PrineRo.Entities.Images;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Assets;
using PrineRo.Models.Models.BuildingBlocks;
using PrineRo.Models.Models.Cases;
using Calvanix.Common.Constants;
using PrineRo.Common.Helpers;
using Calvanix.Common.Helpers;
using PrineRo.Common.Extensions;
using System.IO;
using Newtonsoft.Json.Linq;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.ModuleBuidingBlocks;
using PrineRo.Models.Factories;
using Newtonsoft.Json;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Cases.Convertors;
using PrineRo.Models.Models.BuildingBlocks.Module;
using PrineRo.Entities.Collection;
using PrineRo.Models.Converters;
using PrineRo.Models.Extensions;
using PrineRo.Models.Models.FlowProperties;
using Calvanix.Models.Models.BuildingBlocks;
using PrineRo.Models.Models.FlowProperties.BlockFlowProperties;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.LDataTypes;
using PrineRo.Models.Models.FlowProperties.Keys;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Cases
{
    /// <summary>
    /// Fixes block properties when a project is upgraded.
    /// </summary>
    internal static class BuildingBlockUpgrader
    {
        /// <summary>
        /// Only the DragToDesktopElementBlock key is upgraded; every other property is left
        /// unchanged.
        /// </summary>
        public static void UpgradeFlowProperty(FlowPropertyInfo flowProperty, List<FlowPropertyInfo> flowPropertyInfos)
        {
            if (flowProperty.Key == "DragToDesktopElementBlock")
            {
                DragUIElementBlockUpgrader.Upgrade(flowProperty, flowPropertyInfos);
            }
        }

        /// <summary>
        /// Encrypts plain password text held in the supported block types, working on the property
        /// list in place.
        /// </summary>
        public static void UpgradePasswordFlowProperties(BuildingBlockEnum blockType, List<IFlowPropertyM> blockFlowProperties)
        {
            //Common parameter text or tokonized text parameter for password with value of password type 
            IFlowPropertyM textParam = null;
            // Block types not listed here leave textParam null, and nothing is changed.
            switch (blockType)
            {
                case BuildingBlockEnum.TextBox:
                    textParam = blockFlowProperties?.FirstOrDefault(b => b.Key == TextFlowPropertyKeys.Password.Key);
                    break;
                // These blocks hold the text inside a nested Text block; the tokenized text is
                // treated as a password only when the InputType value equals the password key.
                case BuildingBlockEnum.DictionaryBlock:
                case BuildingBlockEnum.TypeTextBlock:
                case BuildingBlockEnum.SendKeysBlock:
                    var textBlock = blockFlowProperties?.FirstOrDefault(b => b.Key == TextFlowPropertyKeys.Text.Key) as IBlockFlowPropertyM;
                    var inputType = textBlock?.FlowProperties?.FirstOrDefault(b => b.Key == DictionaryFlowPropertyKeys.InputType.Key);

                    if (inputType?.EditorValue?.AsLText != null && inputType.EditorValue.AsLText.Value.Equals(TextFlowPropertyKeys.Password.Key))
                    {
                        textParam = textBlock.FlowProperties?.FirstOrDefault(b => b.Key == TokenizedTextFlowPropertyKeys.TokenizedText.Key);
                    }
                    break;
                // The value sits three blocks deep: pattern method, then set value, then text. A
                // missing level at any depth gives null, and the block is skipped.
                case BuildingBlockEnum.ExecutePatternMethodBlockDesktopElement:
                    var patternTextBlock = ((blockFlowProperties?.FirstOrDefault(b => b.Key == DesktopElementExecutePattenBlockFlowPropertyKeys.ExecutePatternMethodBlock.Key) as IBlockFlowPropertyM)?.FlowProperties
                        ?.FirstOrDefault(b => b.Key == DictionaryContentBlockFlowPropertyKeys.SetUIElementValueBlock.Key) as IBlockFlowPropertyM)?.FlowProperties
                        ?.FirstOrDefault(b => b.Key == TextFlowPropertyKeys.Text.Key) as IBlockFlowPropertyM;
                    var patternInputType = patternTextBlock?.FlowProperties?.FirstOrDefault(b => b.Key == DictionaryFlowPropertyKeys.InputType.Key);

                    if (patternInputType?.EditorValue?.AsLText != null && patternInputType.EditorValue.AsLText.Value.Equals(TextFlowPropertyKeys.Password.Key))
                    {
                        textParam = patternTextBlock.FlowProperties?.FirstOrDefault(b => b.Key == TokenizedTextFlowPropertyKeys.TokenizedText.Key);
                    }
                    break;
            }

            //Encrypt plain password text
            var plainTextParam = textParam?.EditorValue?.AsLText;
            // Empty or null text is left as it is, so an empty password stays empty.
            if (plainTextParam != null && plainTextParam.Value.NotIsNullOrEmpty())
            {
                // The value is replaced by an LSignal holding the encrypted text. Running this
                // again on a value that is no longer LText does nothing, because AsLText is then
                // null.
                textParam.EditorValue = LSignal.Create(CryptoUnicode.Encrypt(plainTextParam.Value));
            }
        }
    }
}
