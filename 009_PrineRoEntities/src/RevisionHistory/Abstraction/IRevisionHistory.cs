using System;

namespace PrineRo.Entities.RevisionHistory.Abstraction
{
    /// <summary>
    /// The columns that tie a revision row to its entity and version.
    /// </summary>
    public interface IRevisionHistory
    {
        Guid EntityId { get; set; }

        int Version { get; set; }

        long TimeStamp { get; set; }

        Guid RevisionInfoId { get; set; }
    }
}
