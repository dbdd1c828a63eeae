using PrineRo.Models.Dictionaries;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.FlowProperties.Keys;

namespace PrineRo.Models.Models.FlowProperties.BlockFlowProperties
{
    /// <summary>
    /// Row choice of a database read; it offers the same choices as a table read.
    /// </summary>
    public class ReadRowFromDatabaseBlockFlowProperty : DictionaryContentBlockFlowProperty
    {
        /// <summary>
        /// Protected and empty, so only derived types or reflection can create an instance without
        /// a parent block. This constructor itself builds neither the selector nor any content.
        /// </summary>
        protected ReadRowFromDatabaseBlockFlowProperty()
        {
        }

        /// <summary>
        /// ReadRowMethod is passed as both dictionary arguments of Selector. The selector and
        /// ReadRowContent are built with the same isMain.
        /// </summary>
        private ReadRowFromDatabaseBlockFlowProperty(IBuildingBlockM parentBuildingBlock, bool isMain)
            : base(parentBuildingBlock, DictionaryContentBlockFlowPropertyKeys.ReadRowBlock,
                Selector(parentBuildingBlock, DictionariesRepository.ReadRowMethod, DictionariesRepository.ReadRowMethod, isMain), isMain,
                ReadRowContent(parentBuildingBlock, isMain))
        {
        }

        /// <summary>
        /// The full constructor is private, so outside code gets a populated instance only through
        /// this factory. isMain defaults to false.
        /// </summary>
        public static ReadRowFromDatabaseBlockFlowProperty CreateReadDatabaseRowBlock(IBuildingBlockM parentBuildingBlock, bool isMain = false)
        {
            return new ReadRowFromDatabaseBlockFlowProperty(parentBuildingBlock, isMain);
        }
    }
}
