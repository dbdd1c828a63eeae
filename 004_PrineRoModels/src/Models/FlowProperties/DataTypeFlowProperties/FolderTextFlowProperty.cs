using System.ComponentModel;
using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.FlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties
{
    /// <summary>
    /// Folder path text that accepts only input connections.
    /// </summary>
    public class FolderTextFlowProperty : DataTypeFlowProperty<LText>
    {
        protected FolderTextFlowProperty()
        {
            CanHaveValue = true;
        }

        public FolderTextFlowProperty(IBuildingBlockM parentBuildingBlock, TokenizedTextFlowPropertyKeys key, string undeletedText=null, bool isMain = false) : base(parentBuildingBlock, key, FlowPropertyType.Value, isMain)
        {
            
            
            CanHaveValue = true;
            // Null or empty undeletedText leaves DefaultValue untouched. Otherwise it is wrapped
            // in "@@" markers, so "Root" becomes "@@Root@@".
            if (!string.IsNullOrEmpty(undeletedText))
            {
                DefaultValue=new LText("@@" + undeletedText + "@@");
            }
        }

        protected override ConnectorDirectionEnum ConnectorDirection
        {
            get { return ConnectorDirectionEnum.Input; }
        }
    }
}
