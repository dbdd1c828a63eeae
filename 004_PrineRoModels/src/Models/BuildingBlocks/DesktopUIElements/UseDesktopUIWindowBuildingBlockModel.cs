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
  /// Step that finds a desktop window and exposes it on the Window output.
  /// </summary>
  public class UseDesktopUIWindowBuildingBlockModel : BuildingBlockBase
  {
    private IEnumerable<string> _searchBy;

    protected override void OnInitialize()
    {
      Title = "Use UI Window";

      // NotFound and Window use the overload that takes false and no connector direction, unlike
      // the other steps. The timeout defaults to 10, and this step has no no-changes wait.
      AddFlowProperties(new HeaderFlowProperty(this),

        UseUIWindowDictionaryContentBlockFlowProperty.CreateUseDesktopWindowMethodBlock(this, true),

        new SignalFlowProperty(this, Constants.FlowPropertyType.Execution, SignalFlowPropertyKeys.NotFound, false),

        new SignalFlowProperty(this, Constants.FlowPropertyType.Value, SignalFlowPropertyKeys.Window, false),

        new NumberFlowProperty(this, NumberFlowPropertyKeys.Timeout, 10));
    }

    /// <summary>
    /// "Find", Use and Window are keywords, so searches about finding or using a window list this
    /// step. The list is cached on first read.
    /// </summary>
    public override IEnumerable<string> SearchBy => _searchBy ?? (_searchBy = new List<string>
                                        {
                                          Title,
                                          Constants.BuildingBlockSearchByConstants.Use,
                                          Constants.BuildingBlockSearchByConstants.UI,
                                          "Find",
                                          Constants.BuildingBlockSearchByConstants.Window,
                                          Constants.BuildingBlockSearchByConstants.DesktopUI
                                        });

    // ReSharper disable once RedundantOverriddenMember
    public override IBuildingBlockM Copy(System.DateTime time)
    {
      // Passing the concrete type makes the copy a use-window step.
      return CopyBB<UseDesktopUIWindowBuildingBlockModel>(time);
    }
  }
}
