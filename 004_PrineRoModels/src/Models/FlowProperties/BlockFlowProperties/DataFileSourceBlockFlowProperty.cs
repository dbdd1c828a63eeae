using System.Collections.Generic;
using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.FlowProperties;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;


using static PrineRo.Models.Extensions.ModelsExtensions;

namespace PrineRo.Models.Models.FlowProperties.BlockFlowProperties
{
    /// <summary>
    /// Data file block holding an upload source choice, the data file itself and a file path field.
    /// </summary>
    public class DataFileSourceBlockFlowProperty : DataTypeFlowProperty<LFile>, IBlockFlowPropertyM
    {
        /// <summary>
        /// Sets CanHaveValue true, while the public constructor sets it false.
        /// </summary>
        private DataFileSourceBlockFlowProperty()
        {
            CanHaveValue = true;
        }
        public DataFileSourceBlockFlowProperty(IBuildingBlockM parentBuildingBlock,
            DataFileSourceBlockFlowPropertyKeys key,
            DataFileFlowPropertyKeys innerKey,
            bool isResult = false,
            bool addInputConnector = true,
            bool isMain = false,
            bool isOffset = false) : base(parentBuildingBlock, key, FlowPropertyType.Value, isMain)
        {
            FlowProperties = new List<IFlowPropertyM>();
            CanHaveValue = false;
            // UploadSource starts at "DataFile" and has no connector.
            var dictionaryFlowProperty = new DictionaryFlowProperty(parentBuildingBlock, "UploadSource",
                    new LText("DataFile"), DictionaryFlowPropertyKeys.UploadSource, isMain, true, ConnectorDirectionEnum.None);
            // innerKey only sets the data file child's key; the path child always uses FilePath.
            var dataFileFlowProperty =
                new DataFileFlowProperty(parentBuildingBlock, innerKey, isMain);
            var folderFlowProperty = new FolderTextBlockFlowProperty(parentBuildingBlock, TypeTextBlockFlowPropertyKeys.FilePath,true, false, true, null, isMain, true);

            // Children keep this order: source, file, path.
            FlowProperties.AddFlowProperty(this, 
                dictionaryFlowProperty, 
                dataFileFlowProperty, 
                folderFlowProperty
                );

        }

        public List<IFlowPropertyM> FlowProperties { get; set; }

        protected override ConnectorDirectionEnum ConnectorDirection => ConnectorDirectionEnum.None;
    }
}
