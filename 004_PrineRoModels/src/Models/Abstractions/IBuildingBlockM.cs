using PrineRo.Models.Constants;
using PrineRo.Models.Models.Cases;
using PrineRo.Models.Models.LDataTypes;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows;

namespace PrineRo.Models.Models.Abstractions
{
  /// <summary>
  /// A block on the test-case canvas. ParentBlockId is null when the block has no parent.
  /// </summary>
  public interface IBuildingBlockM
	{
		Guid Id { get; set; }
    Guid? ParentBlockId { get; set; }
		string Title { get; set; }
		Point Position { get; set; }
        bool IsObsolete { get; set; }

        bool IsExpanded { get; set; }

        List<IFlowPropertyM> FlowProperties { get; set; }

		void Initialize();

		T GetFlowProperty<T>() where T : IFlowPropertyM;

		/// <summary>
		/// Copy takes a time value that is applied to the new block.
		/// </summary>
		IBuildingBlockM Copy(DateTime time);
	}	
}
