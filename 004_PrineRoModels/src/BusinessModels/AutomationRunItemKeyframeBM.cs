using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.AutomationRuns;

namespace PrineRo.Models.BusinessModels
{
	/// <summary>
	/// Immutable record of one log entry of a run item. The status and elapsed time are copied in
	/// when it is built, so later changes to the run do not alter it.
	/// </summary>
	public class AutomationRunItemKeyframeBM
	{
		/// <summary>
		/// A null MetaData list on the model becomes an empty array, so the main constructor gets
		/// the same result as passing no metadata.
		/// </summary>
		public AutomationRunItemKeyframeBM(Guid automationRunItemId, AutomationRunItemKeyframeM model)
			: this(automationRunItemId, model.Level, model.Timestamp, model.Status, model.LogMessage, model.Elapsed, model.BlockId, model.ParentBlockId, (model.MetaData ?? new List<IKeyframeMetaData>()).ToArray())
		{
		}
		public AutomationRunItemKeyframeBM(Guid automationRunItemId, LevelEnum level, DateTime timeStamp, CaseStatusEnum status, string message, TimeSpan elapsed, Guid? blockId = null, Guid? parentBlockId = null, params IKeyframeMetaData[] metaData)
		{
			this.AutomationRunItemId = automationRunItemId;
			this.Level = level;
			this.Status = status;
			this.Message = message;
			this.Elapsed = elapsed;
			this.Timestamp = timeStamp;
			this.BlockId = blockId;
			this.ParentBlockId = parentBlockId;
			// MetaData is never null and never holds null items. A null array gives an empty
			// collection, and null entries are skipped.
			var data = new List<IKeyframeMetaData>();
			if (metaData != null)
			{
				data.AddRange(metaData.Where(c => c != null));
			}

			this.MetaData = data;
		}

		public Guid AutomationRunItemId { get; }
		public LevelEnum Level { get; }
		public CaseStatusEnum Status { get; }
		public string Message { get; }
		public TimeSpan Elapsed { get; }
		public DateTime Timestamp { get; }
		public Guid? BlockId { get; }
		public Guid? ParentBlockId { get; }
		public IReadOnlyCollection<IKeyframeMetaData> MetaData { get; }

		/// <summary>
		/// Metadata is copied into a new array, so the returned model does not share this object's
		/// collection.
		/// </summary>
		public virtual AutomationRunItemKeyframeM ToAutomationRunItemKeyframeM()
		 => new AutomationRunItemKeyframeM(this.Level, this.Message, this.Status, this.Elapsed, this.Timestamp, this.BlockId, this.ParentBlockId,this.MetaData.ToArray());

		public override string ToString() => $"{this.Elapsed} | {this.Status} | {this.Message}";
	}
}
