using PrineRo.Models.Constants;
using PrineRo.Models.Dictionaries;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.FlowProperties.BlockFlowProperties
{
    /// <summary>
    /// Chooses the window to use: the active one, the one of an element, or one found by the
    /// defined methods and occurrence.
    /// </summary>
    public class UseUIWindowDictionaryContentBlockFlowProperty : DictionaryContentBlockFlowProperty
    {
        /// <summary>
        /// Protected and empty. Unlike the private constructor, it builds neither the selector nor
        /// any of the four content parts.
        /// </summary>
        protected UseUIWindowDictionaryContentBlockFlowProperty()
        {
        }

        /// <summary>
        /// Content is passed in a fixed order: no-movement wait, Source signal, window methods,
        /// then occurrence. The wait starts with a timeout of 3. Unlike the other three parts, it
        /// is built without isMain. Source is an input signal of type Value.
        /// </summary>
        private UseUIWindowDictionaryContentBlockFlowProperty(IBuildingBlockM parentBuildingBlock, bool isMain)
            : base(parentBuildingBlock, DictionaryContentBlockFlowPropertyKeys.UseDesktopWindowMethodsBlock,
                Selector(parentBuildingBlock, DictionariesRepository.UseDesktopWindowSourceType, DictionariesRepository.UseDesktopWindowSourceType, isMain), isMain,
                new BooleanNumberBlockFlowProperty(parentBuildingBlock, BooleanFlowPropertyKeys.WaitNoMovement, NumberFlowPropertyKeys.NoMovementTimeout,
                    new LNumber(3), BooleanNumberBlockFlowPropertyKeys.NoMovement),
                new SignalFlowProperty(parentBuildingBlock, FlowPropertyType.Value, SignalFlowPropertyKeys.Source, ConnectorDirectionEnum.Input, true, isMain),
                new UseDesktopWindowMethodsBlockFlowProperty(parentBuildingBlock, UseDesktopWindowMethodsBlockFlowPropertyKeys.UseDesktopWindowMethodsBlock, isMain),
                CreateUseOccurrenceBlock(parentBuildingBlock, isMain))
        {
        }

        /// <summary>
        /// The only way for outside code to get a built instance. isMain defaults to false and
        /// reaches the selector and three of the four parts.
        /// </summary>
        public static UseUIWindowDictionaryContentBlockFlowProperty CreateUseDesktopWindowMethodBlock(IBuildingBlockM parentBuildingBlock, bool isMain = false)
        {
            return new UseUIWindowDictionaryContentBlockFlowProperty(parentBuildingBlock, isMain);
        }
    }
}
