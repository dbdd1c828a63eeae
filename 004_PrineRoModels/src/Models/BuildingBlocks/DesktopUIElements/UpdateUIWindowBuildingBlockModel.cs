namespace PrineRo.Models.Models.BuildingBlocks.DesktopUIElements
{
  #region

  using System.Collections.Generic;
  using System.Linq;
  using Abstractions;
  using Abstractions.BuildingBlocks;
  using Dictionaries.Library;
  using FlowProperties;
  using FlowProperties.DataTypeFlowProperties;
  using FlowProperties.Keys;
  using LDataTypes;

  #endregion

  /// <summary>
  /// Step that applies a change, such as maximizing, to the window on its Window signal.
  /// </summary>
  public class UpdateUIWindowBuildingBlockModel : BuildingBlockBase
  {
    private IEnumerable<string> _searchBy;

    protected override void OnInitialize()
    {
      Title = "Update UI Window";

      // The method defaults to "Maximize". This step has no timeout or no-changes wait.
      AddFlowProperties(new HeaderFlowProperty(this),

        new DictionaryFlowProperty(this, "UpdateDesktopWindowMethod", "Maximize",
          DictionaryFlowPropertyKeys.Method,
          connectorDirection: Constants.ConnectorDirectionEnum.None),

        new SignalFlowProperty(this, Constants.FlowPropertyType.Value, SignalFlowPropertyKeys.Window,
          Constants.ConnectorDirectionEnum.Both, true, false)
        );
    }

    public override IEnumerable<string> SearchBy
    {
      get
      {
        // The list is built only once; later reads return the same instance.
        if (_searchBy != null) return _searchBy;

        var list = new List<string>
                  {
                    Title,
                    Constants.BuildingBlockSearchByConstants.UI,
                    Constants.BuildingBlockSearchByConstants.DesktopUI
                  };

        // Every method name in the dictionary becomes a keyword, so a search for a method name
        // finds this step. Only the keys present at first read are included.
        list.AddRange(GetUpdateDesktopUIWindowMethodDictionary.Dictionary.Keys.ToList());

        _searchBy = list;

        return _searchBy;
      }
    }

    // ReSharper disable once RedundantOverriddenMember
    public override IBuildingBlockM Copy(System.DateTime time)
    {
      return CopyBB<UpdateUIWindowBuildingBlockModel>(time);
    }
  }
}
