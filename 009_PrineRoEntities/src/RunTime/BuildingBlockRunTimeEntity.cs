using System;

namespace PrineRo.Entities.RunTime
{
    /// <summary>
    /// Maps a block created while a run executes to the flow block it came from.
    /// </summary>
    public class BuildingBlockRunTimeEntity : BaseAsset
    {
        public Guid AutomationRunItemId { get; set; }

        public Guid OriginalBlockId { get; set; }

        public Guid RunTimeBlockId { get; set; }

        public Guid? RunTimeParentBlockId { get; set; }
    }
}
