namespace PrineRo.Models.Models.BuildingBlocks.DesktopUIElements
{
  #region

  using System.Collections.Generic;
  using Abstractions;
  using Abstractions.BuildingBlocks;
  using FlowProperties;
  using FlowProperties.BlockFlowProperties;
  using FlowProperties.DataTypeFlowProperties;
  using FlowProperties.Keys;
  using LDataTypes;

  #endregion

  /// <summary>
  /// Visual step that finds a desktop UI element and sets its value. It has the same found,
  /// not-found, position, area, source and count outputs as the select step.
  /// </summary>
  public class SetUIElementValueBuildingBlockModel : BuildingBlockBase
  {
    private IEnumerable<string> _searchBy;

    protected override void OnInitialize()
    {
      Title = "Set UI Element Value";

      // Only the execute pattern block differs from the select step: it is built by
      // CreateSetUIValueBlock, and there is no filter text block. Timeout defaults to 10 and the
      // no-changes wait to 3.
      AddFlowProperties(new HeaderFlowProperty(this),

        new DesktopElementExecutePattenBlockFlowProperty(this,
          DictionaryContentBlockFlowProperty.CreateSetUIValueBlock(this, true)),

        new SignalFlowProperty(this, Constants.FlowPropertyType.Value, SignalFlowPropertyKeys.Found,
          Constants.ConnectorDirectionEnum.Output, true, false),

        new SignalFlowProperty(this, Constants.FlowPropertyType.Execution, SignalFlowPropertyKeys.NotFound,
          Constants.ConnectorDirectionEnum.Output),

        new PositionBlockFlowProperty(this, PositionBlockFlowPropertyKeys.ResultPositionBlock, true, true, false,
          Constants.CaptureTypeEnum.Point),

        new AreaBlockFlowProperty(this, AreaBlockFlowPropertyKeys.ResultAreaBlock, true, true, false, false),

        new SignalFlowProperty(this, Constants.FlowPropertyType.Value, SignalFlowPropertyKeys.Source,
          Constants.ConnectorDirectionEnum.Both, true, false),

        DictionaryContentBlockFlowProperty.CreateUseOccurrenceBlock(this),

        new SignalFlowProperty(this, Constants.FlowPropertyType.Value, SignalFlowPropertyKeys.Count,
          Constants.ConnectorDirectionEnum.Output, false, false),
        
        new NumberFlowProperty(this, NumberFlowPropertyKeys.Timeout, 10),

        new BooleanNumberBlockFlowProperty(this, BooleanFlowPropertyKeys.WaitNoChanges, NumberFlowPropertyKeys.NoChangesTimeout, 3,
          BooleanNumberBlockFlowPropertyKeys.NoChanges));
    }

    /// <summary>
    /// "Value" is an extra keyword, so a search for it lists this step. The list is cached on first
    /// read.
    /// </summary>
    public override IEnumerable<string> SearchBy => _searchBy ?? (_searchBy = new List<string>
                                        {
                                          Title,
                                          "Value",
                                          Constants.BuildingBlockSearchByConstants.UI,
                                          Constants.BuildingBlockSearchByConstants.DesktopUI
                                        });

    // ReSharper disable once RedundantOverriddenMember
    public override IBuildingBlockM Copy(System.DateTime time)
    {
      // Passing the concrete type makes the copy a value-setting step.
      return CopyBB<SetUIElementValueBuildingBlockModel>(time);
    }
  }
}
