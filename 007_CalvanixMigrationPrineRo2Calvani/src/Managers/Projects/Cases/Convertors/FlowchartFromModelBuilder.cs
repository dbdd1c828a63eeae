using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Common.Extensions;
using PrineRo.Entities;
using PrineRo.Entities.Cases;
using PrineRo.Entities.CustomBlocks;
using PrineRo.Entities.Enums;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.BuildingBlocks.Module;
using PrineRo.Models.Models.Cases;
using PrineRo.Models.Models.FlowProperties;
using PrineRo.Common.Global.Logging;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.ModuleBuidingBlocks;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Cases.Convertors
{
  /// <summary>
  /// Accumulates blocks, properties and connectors across calls, so one instance migrating a
  /// sub-flow then a flow carries earlier entries into later flowcharts.
  /// </summary>
  internal class FlowchartFromModelBuilder
  {
    private static readonly ILog Logger = AppLogger.GetForCurrentClass();

    private static Type customBuildingBlockM = typeof( CustomBuildingBlockM );
    private static Type groupBlockM = typeof( GroupBuildingBlockM );
    private          Dictionary<Guid, BuildingBlockInfo>                   blockInfos      = new Dictionary<Guid, BuildingBlockInfo>();
    private          List<FlowPropertyInfo>                                propertyInfos   = new List<FlowPropertyInfo>();
    private          List<ConnectedPropertyInfo>                           connectorInfos  = new List<ConnectedPropertyInfo>();

    /// <summary>
    /// Keyed by the old block id plus the input connector id, because connector ids are only looked
    /// up together with the block that owns them.
    /// </summary>
    private          Dictionary<ValueTuple<Guid, Guid>, IFlowPropertyM>                           inputConnectors   = new Dictionary<ValueTuple<Guid, Guid>, IFlowPropertyM>();
    /// <summary>
    /// Keyed by property object reference, so it keeps working after the property Id is replaced
    /// with a fresh Guid.
    /// </summary>
    private          Dictionary<IFlowPropertyM, List<Tuple<Guid, Guid>>> outputConnectors  = new Dictionary<IFlowPropertyM, List<Tuple<Guid, Guid>>>();

    public ( FlowInfo CaseInfo, Flowchart Flowchart ) Build( CaseM model )
    {
      model.Flowchart.Id = Guid.NewGuid();
      Flowchart flowchart = this.Build( model.Flowchart, FlowchartType.Flow );
      return ( CasesMapper.Map( model ), flowchart );
    }
    public ( SubFlowInfo BlockInfo, Flowchart Flowchart ) Build( ModuleBuildingBlockM block, Guid? templateId )
    {
      foreach ( IFlowPropertyM flowProperty in block.FlowProperties )
        if ( flowProperty is ITemplateId templateIdProperty )
        {
          var id = templateIdProperty.TemplateId;
          // An empty TemplateId would give every such property the same id, so it is skipped.
          if ( !id.Equals( Guid.Empty ) )
          {
            flowProperty.Id = templateIdProperty.TemplateId;

          }
        }

      foreach ( IFlowPropertyM flowProperty in block.FlowProperties.Where( b => b.HasInputConnector ) )
      {
        // Dictionary.Add throws if two properties of the block share an input connector id.
        this.inputConnectors.Add( new ValueTuple<Guid, Guid>( block.Id, flowProperty.InputConnector.Id ), flowProperty );
      }

      foreach ( IFlowPropertyM flowProperty in block.FlowProperties.Where( b => b.HasOutputConnector ) )
      {
        // Takes a copy of the connected ids so later edits to the model list do not change it.
        this.outputConnectors.Add( flowProperty, flowProperty.OutputConnector.ConnectedIds.ToList() );
      }

      block.Flowchart.Id = Guid.NewGuid();
      Flowchart flowchart = this.Build( block.Flowchart, FlowchartType.Subflow );

      SubFlowInfo             blockInfo   = ModuleBuildingBlockMapper.ToEntity( block, templateId ?? block.Id );
      List<FlowPropertyInfo>  flowProperties = blockInfo.FlowProperties;
      // ToDictionary throws on duplicate property ids.
      Dictionary<Guid, FlowPropertyInfo> flowPropertyInfoDict = flowProperties?.ToDictionary( b => b.Id, b => b );
      if ( flowPropertyInfoDict != null )
        foreach ( IFlowPropertyM property in block.FlowProperties.Where( b => b.HasOutputConnector ) )
        {
          // Matches this block's outputs against all input connectors collected so far, including
          // those from the inner flowchart built above.
          List<ConnectedPropertyInfo> connectedTo = this.inputConnectors.Where( connector => property.OutputConnector.ConnectedIds.Any( o => o.Item1.Equals( connector.Key.Item1 ) && o.Item2.Equals( connector.Key.Item2 ) ) )
                                   .Select( b => new ConnectedPropertyInfo { OutputFlowPropertyId = property.Id, InputFlowPropertyId = b.Value.Id } ).ToList();

          // Throws if a property with an output connector was not mapped into
          // blockInfo.FlowProperties.
          flowPropertyInfoDict[property.Id].ConnectedTo = connectedTo;
        }

      return ( blockInfo, flowchart );
    }

    public Flowchart Build( FlowchartM model, FlowchartType flowchartType )
    {
      Flowchart flowchart = new Flowchart
      {
        Id              = model.Id,
        Width           = model.Size.X,
        Hight           = model.Size.Y,
        XPosition       = model.Position.X,
        YPosition       = model.Position.Y,
        ZoomFactor      = model.ZoomFactor,
        Type            = flowchartType,
      };

      // Must run before CollectConnectors, which needs the connectors registered while collecting
      // properties.
      this.CollectBlockInfos( model );
      this.CollectConnectors();

      flowchart.BuildingBlocks    = this.blockInfos.Values.ToList();

      // Groups links by source, so one output feeding three inputs yields one entry with three
      // links.
      Dictionary<Guid, List<ConnectedPropertyInfo>> connectorInfoDict = this.connectorInfos.GroupBy( b => b.OutputFlowPropertyId ).ToDictionary( b => b.Key, b => b.ToList() );
      
      foreach ( FlowPropertyInfo flowPropertyInfo in this.propertyInfos )
      {
        // Properties with no outgoing link keep their existing ConnectedTo value.
        if ( connectorInfoDict.TryGetValue( flowPropertyInfo.Id, out List<ConnectedPropertyInfo> outConnectors ) )
        {
          flowPropertyInfo.ConnectedTo = outConnectors;
        }
      }

      flowchart.FlowProperties = this.propertyInfos;

      return flowchart;
    }
    private void CollectConnectors()
    {
      foreach ( KeyValuePair<IFlowPropertyM, List<Tuple<Guid, Guid>>> pair in this.outputConnectors )
      {
        IFlowPropertyM outProperty = pair.Key;

        foreach ( Tuple<Guid, Guid> items in pair.Value )
        {
          // The default of a missing key has a null Value, so unresolved links are dropped below.
          var inProperty = this.inputConnectors.FirstOrDefault( b => (b.Key.Item1.Equals( items.Item1 ) && b.Key.Item2.Equals( items.Item2 ) ) ).Value;

          if(inProperty != null)
            this.connectorInfos.Add( new ConnectedPropertyInfo { InputFlowPropertyId  = inProperty.Id, OutputFlowPropertyId = outProperty.Id } );
        }
      }
    }
    private void CollectBlockInfos( FlowchartM model )
    {
      foreach ( IBuildingBlockM block in model.BuildingBlockMs )
      {
        BuildingBlockInfo blockInfo = BlockConverterHelper.ToEntity( block );
        blockInfo.FlowchartId = model.Id;

        var type = block.GetType();
        if ( type == customBuildingBlockM )
        {
          // Custom blocks always get a new id, so two placements of the same template do not
          // collide.
          blockInfo.Id = Guid.NewGuid(); 
          blockInfo.TemplateId = blockInfo.TemplateId ?? Guid.NewGuid();
        }

        if ( type == groupBlockM )
        {
          // Group blocks keep their block id but get fresh template ids for the group and its
          // template-backed properties.
          blockInfo.TemplateId = blockInfo.TemplateId ?? Guid.NewGuid();

          foreach ( ITemplateId templateIdProperty in block.FlowProperties.OfType<ITemplateId>())
          {
            templateIdProperty.TemplateId = Guid.NewGuid();
          }
        }

        // Properties are collected only for the first block with a given id; later duplicates are
        // logged and skipped entirely.
        if ( this.blockInfos.TryAdd( blockInfo.Id, blockInfo, false ) )
        {
          BuildingBlockUpgrader.UpgradePasswordFlowProperties( blockInfo.Type, block.FlowProperties );
          // The old block id keys connectors, matching the ids stored in ConnectedIds; the new id
          // is written to entities.
          CollectPropertyInfos( null, block.Id, blockInfo.Id, block.FlowProperties );
        }
        else
        {
          Logger.Error( $"Found duplicate block: {type} #{blockInfo.Id}" );
        }
      }
    }

    /// <summary>
    /// Returns true if any property in the list, or any nested child, is kept. A property is kept
    /// when it has a value, is expanded, has a kept child, or has a connected input or output.
    /// </summary>
    private bool CollectPropertyInfos( Guid? parentFlowPropertyId, Guid oldParentBuildingBlockId, Guid parentBuildingBlockId, List<IFlowPropertyM> properties )
    {
      var hasValidProperty = false;

      for ( var i = 0; i < properties.Count; i++ )
      {
        IFlowPropertyM property = properties[i];
        // Assigned before recursion so children receive the new parent id.
        property.Id = Guid.NewGuid();
        // Expanded properties are kept even when they hold no value.
        var hasValidChildProperty = ( property as IExpandable )?.IsExpanded ?? false;

        if ( property is IBlockFlowPropertyM blockFlowProperty )
        {
          hasValidChildProperty = this.CollectPropertyInfos( blockFlowProperty.Id, oldParentBuildingBlockId, parentBuildingBlockId, blockFlowProperty.FlowProperties );
        }

        var validProperty = FlowPropertyConverterHelper.HasValue( property );

        if ( ( hasValidChildProperty || validProperty || ( property.InputConnector?.IsConnected ?? false ) || ( property.OutputConnector?.IsConnected ?? false ) ) )
        {
          hasValidProperty = true;

          // i is passed so the kept property records its original position, even when earlier
          // siblings were dropped.
          FlowPropertyInfo newProperty = FlowPropertyConverterHelper.GetPropertyEntity( parentFlowPropertyId, parentBuildingBlockId, property, i, validProperty );
          this.propertyInfos.Add( newProperty );

          BuildingBlockUpgrader.UpgradeFlowProperty( newProperty, this.propertyInfos );

          // Entries already registered for this block and connector are not overwritten.
          if ( property.HasInputConnector && property.InputConnector.ConnectedIds.Any() && !this.inputConnectors.Any( ic => ic.Key.Item1.Equals( oldParentBuildingBlockId ) && ic.Key.Item2.Equals( property.InputConnector.Id ) ) )
          {
            this.inputConnectors.TryAdd( new ValueTuple<Guid, Guid>( oldParentBuildingBlockId, property.InputConnector.Id ), property, true );

          }

          if ( property.HasOutputConnector && property.OutputConnector.ConnectedIds.Any() )
          {
            try
            {
              if ( !this.outputConnectors.ContainsKey( property ) )
              {
                this.outputConnectors.Add( property, property.OutputConnector.ConnectedIds.ToList() );
              }
            }
            catch ( Exception e )
            {
              Console.WriteLine( e );
              throw;
            }
          }
        }
      }

      return hasValidProperty;
    }

    /// <summary>
    /// Replaces the first entry whose first id is oldId, keeping its position and second id.
    /// </summary>
    private bool TryReplaceConnectorId( Guid oldId, Guid newId, List<Tuple<Guid, Guid>> ConnectedIds )
    {
      Tuple<Guid, Guid> items = ConnectedIds?.FirstOrDefault( b => b.Item1.Equals( oldId ) );
      if ( items != null )
      {
        var i = ConnectedIds.IndexOf( items );
        if ( i > -1 )
        {
          ConnectedIds.RemoveAt( i );
          ConnectedIds.Insert( i, new Tuple<Guid, Guid>( newId, items.Item2 ) );

          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Matches on the second id, and the replacement swaps order: the new tuple is (newId, old
    /// first id).
    /// </summary>
    private bool TryReplaceConnectorInId( Guid oldId, Guid newId, List<Tuple<Guid, Guid>> ConnectedIds )
    {
      Tuple<Guid, Guid> items = ConnectedIds?.FirstOrDefault( b => b.Item2.Equals( oldId ) );
      if ( items != null )
      {
        var i = ConnectedIds.IndexOf( items );
        if ( i > -1 )
        {
          ConnectedIds.RemoveAt( i );
          ConnectedIds.Insert( i, new Tuple<Guid, Guid>( newId, items.Item1 ) );

          return true;
        }
      }

      return false;
    }
  }
}
