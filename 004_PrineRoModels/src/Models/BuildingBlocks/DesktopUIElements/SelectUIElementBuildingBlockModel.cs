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
  /// Visual step that looks for a desktop UI element and reports whether it was found, its position
  /// and area, and how many matches there were.
  /// </summary>
  public class SelectUIElementBuildingBlockModel : BuildingBlockBase
  {
    private IEnumerable<string> _searchBy;

    protected override void OnInitialize()
    {
      Title = "Select UI Element";

      // The filter text block with full matching is the one property the value-setting step lacks;
      // the rest of the list matches it. Timeout defaults to 10 and the no-changes wait to 3.
      AddFlowProperties(new HeaderFlowProperty(this),

        new DesktopElementExecutePattenBlockFlowProperty(this,
          DictionaryContentBlockFlowProperty.CreateSelectBlock(this, true)),

        DictionaryContentBlockFlowProperty.CreateFilterTextBlock(this, fullMatching: true),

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
    /// Built once, on first read, so it keeps the Title in effect at that moment and does not pick
    /// up later Title changes.
    /// </summary>
    public override IEnumerable<string> SearchBy => _searchBy ?? (_searchBy = new List<string>
                                        {
                                          Title,
                                          Constants.BuildingBlockSearchByConstants.UI,
                                          Constants.BuildingBlockSearchByConstants.DesktopUI
                                        });

    // ReSharper disable once RedundantOverriddenMember
    public override IBuildingBlockM Copy(System.DateTime time)
    {
      // Passing the concrete type makes the copy a select step, not a plain base block.
      return CopyBB<SelectUIElementBuildingBlockModel>(time);
    }
  }
}
