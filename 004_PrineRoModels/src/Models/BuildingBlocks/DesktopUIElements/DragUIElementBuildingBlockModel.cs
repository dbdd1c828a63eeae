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
  /// Step that drags from one desktop element to another.
  /// </summary>
  public class DragUIElementBuildingBlockModel : BuildingBlockBase
  {
    private IEnumerable<string> _searchBy;

    protected override void OnInitialize()
    {
      Title = "Drag UI Element";
      
      // The drag-from element block is added before the drag-to block. Each side has its own
      // window signal, so the source and the target are tied to separate windows. The step has one
      // NotFound output, not one per element. Timeout defaults to 10 and the no-changes wait to 3.
      AddFlowProperties(new HeaderFlowProperty(this),
        new DesktopElementBlockFlowProperty(this, DesktopElementBlockFlowPropertyKeys.DragFromDesktopElementBlock),
        new DesktopElementBlockFlowProperty(this, DesktopElementBlockFlowPropertyKeys.DragToDesktopElementBlock),

        new SignalFlowProperty(this, Constants.FlowPropertyType.Execution, SignalFlowPropertyKeys.NotFound,
          Constants.ConnectorDirectionEnum.Output),

        new SignalFlowProperty(this, Constants.FlowPropertyType.Value, SignalFlowPropertyKeys.FromWindow,
          Constants.ConnectorDirectionEnum.Both, true, false),

        new SignalFlowProperty(this, Constants.FlowPropertyType.Value, SignalFlowPropertyKeys.ToWindow,
          Constants.ConnectorDirectionEnum.Both, true, false),

        new NumberFlowProperty(this, NumberFlowPropertyKeys.Timeout, 10),

        new BooleanNumberBlockFlowProperty(this, BooleanFlowPropertyKeys.WaitNoChanges, NumberFlowPropertyKeys.NoChangesTimeout, 3,
          BooleanNumberBlockFlowPropertyKeys.NoChanges));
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
      // Passing the concrete type makes the copy a drag step.
      return CopyBB<DragUIElementBuildingBlockModel>(time);
    }
  }
}
