namespace PrineRo.Models.Models.BuildingBlocks.DesktopUIElements
{
  #region

  using System.Collections.Generic;
  using Abstractions;
  using Abstractions.BuildingBlocks;
  using FlowProperties;
  using FlowProperties.DataTypeFlowProperties;
  using FlowProperties.Keys;
  using LDataTypes;

  #endregion

  /// <summary>
  /// Step that closes the window it receives through the Window input.
  /// </summary>
  public class CloseUIWindowBuildingBlockModel : BuildingBlockBase
  {
    private IEnumerable<string> _searchBy;

    protected override void OnInitialize()
    {
      Title = "Close UI Window";

      // The method comes from the CloseDesktopWindowMethod dictionary and defaults to "Send Win
      // message". Window is input only. Failure leaves through Incorrect rather than NotFound, and
      // this step has no no-changes wait.
      AddFlowProperties(new HeaderFlowProperty(this),

        new DictionaryFlowProperty(this, "CloseDesktopWindowMethod", "Send Win message",
          DictionaryFlowPropertyKeys.Method,
          connectorDirection: Constants.ConnectorDirectionEnum.None),

        new SignalFlowProperty(this, Constants.FlowPropertyType.Execution, SignalFlowPropertyKeys.Incorrect,
          Constants.ConnectorDirectionEnum.Output, true, false),

        new NumberFlowProperty(this, NumberFlowPropertyKeys.Timeout, 10),

        new SignalFlowProperty(this, Constants.FlowPropertyType.Value, SignalFlowPropertyKeys.Window,
          Constants.ConnectorDirectionEnum.Input, true, false));
    }

    /// <summary>
    /// Cached on first read; later Title changes are not reflected.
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
      // Passing the concrete type makes the copy a close-window step.
      return CopyBB<CloseUIWindowBuildingBlockModel>(time);
    }
  }
}
