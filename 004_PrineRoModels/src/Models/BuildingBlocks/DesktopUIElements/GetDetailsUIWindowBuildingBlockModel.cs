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
  /// Step that reads a window's state and exposes each detail as its own value output.
  /// </summary>
  public class GetDetailsUIWindowBuildingBlockModel : BuildingBlockBase
  {
    private IEnumerable<string> _searchBy;

    protected override void OnInitialize()
    {
      Title = "Get Window Details";

      // WindowTitle is the only output created with both trailing flags true; the other outputs
      // pass true, false. Window is Both, so the step takes a window in and can also pass it on.
      // Timeout defaults to 10 and the no-changes wait to 3.
      AddFlowProperties(new HeaderFlowProperty(this),

        new SignalFlowProperty(this, Constants.FlowPropertyType.Value, SignalFlowPropertyKeys.WindowTitle,
          Constants.ConnectorDirectionEnum.Output, true, true),

        new SignalFlowProperty(this, Constants.FlowPropertyType.Value, SignalFlowPropertyKeys.ParentProcessName,
          Constants.ConnectorDirectionEnum.Output, true, false),

        new SignalFlowProperty(this, Constants.FlowPropertyType.Value, SignalFlowPropertyKeys.WindowInteractionState,
          Constants.ConnectorDirectionEnum.Output, true, false),

        new SignalFlowProperty(this, Constants.FlowPropertyType.Value, SignalFlowPropertyKeys.WindowVisualState,
          Constants.ConnectorDirectionEnum.Output, true, false),

        new SignalFlowProperty(this, Constants.FlowPropertyType.Value, SignalFlowPropertyKeys.IsModalWindow,
          Constants.ConnectorDirectionEnum.Output, true, false),

        new SignalFlowProperty(this, Constants.FlowPropertyType.Value, SignalFlowPropertyKeys.IsTopmostWindow,
          Constants.ConnectorDirectionEnum.Output, true, false),

        new SignalFlowProperty(this, Constants.FlowPropertyType.Value, SignalFlowPropertyKeys.CanWindowMaximize,
          Constants.ConnectorDirectionEnum.Output, true, false),

        new SignalFlowProperty(this, Constants.FlowPropertyType.Value, SignalFlowPropertyKeys.CanWindowMinimize,
          Constants.ConnectorDirectionEnum.Output, true, false),

        new SignalFlowProperty(this, Constants.FlowPropertyType.Value, SignalFlowPropertyKeys.Window,
          Constants.ConnectorDirectionEnum.Both, true, false),

        new SignalFlowProperty(this, Constants.FlowPropertyType.Execution, SignalFlowPropertyKeys.NotFound,
          Constants.ConnectorDirectionEnum.Output),

        new NumberFlowProperty(this, NumberFlowPropertyKeys.Timeout, 10),

        new BooleanNumberBlockFlowProperty(this, BooleanFlowPropertyKeys.WaitNoChanges, NumberFlowPropertyKeys.NoChangesTimeout, 3,
          BooleanNumberBlockFlowPropertyKeys.NoChanges));
    }

    /// <summary>
    /// "Get" is an extra keyword, so a search for it lists this step. The list is built once, on
    /// first read, and keeps the Title from that moment.
    /// </summary>
    public override IEnumerable<string> SearchBy => _searchBy ?? (_searchBy = new List<string>
                                        {
                                          Title,
                                          "Get",
                                          Constants.BuildingBlockSearchByConstants.UI,
                                          Constants.BuildingBlockSearchByConstants.DesktopUI
                                        });

    // ReSharper disable once RedundantOverriddenMember
    public override IBuildingBlockM Copy(System.DateTime time)
    {
      // Passing the concrete type makes the copy a window-details step.
      return CopyBB<GetDetailsUIWindowBuildingBlockModel>(time);
    }
  }
}
