using System;
using System.Collections.Generic;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Cases;

namespace PrineRo.Models.Helpers
{
    public sealed class FlowchartCopier
    {
        private Dictionary<Guid, IBuildingBlockM> blocks = new Dictionary<Guid, IBuildingBlockM>();

        /// <summary>
        /// Returns a new flowchart with a fresh Id and both timestamps set to time. Only the listed
        /// header fields are taken from source.
        /// </summary>
        public FlowchartM Run(FlowchartM source, DateTime time)
        {
            return new FlowchartM
            {
                Id = Guid.NewGuid(),
                Title = source.Title,
                Description = source.Description,
                CreatedAt = time,
                ModifiedAt = time,
                Size = source.Size,
                Position = source.Position,
                ZoomFactor = source.ZoomFactor,
                Version = source.Version
            };
        }

        private void Copy(IBuildingBlockM block)
        {
        }
    }
}
