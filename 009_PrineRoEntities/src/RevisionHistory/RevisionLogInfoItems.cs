using System;

namespace PrineRo.Entities.RevisionHistory
{
    /// <summary>
    /// One line of an asset's revision log.
    /// </summary>
    public class BaseRevisionLogInfoItem
    {
        public Guid Id { get; set; }

        public Guid EntityId { get; set; }

        public int Version { get; set; }

        /// <summary>
        /// Spelled Timestamp, unlike TimeStamp on the revision rows; name-based mapping must allow
        /// for it.
        /// </summary>
        public long Timestamp { get; set; }

        /// <summary>
        /// A display string, unlike the Guid UserId on revision rows.
        /// </summary>
        public string User { get; set; }

        public string Comment { get; set; }
    }

    public class BaseFlowRevisionLogInfoItem : BaseRevisionLogInfoItem
    {
        public int BlockCount { get; set; }
    }

    public class FlowRevisionLogInfoItem : BaseFlowRevisionLogInfoItem
    {
    }

    public class SubFlowRevisionLogInfoItem : BaseFlowRevisionLogInfoItem
    {
    }

    public class WebElementRevisionLogInfoItem : BaseRevisionLogInfoItem
    {
    }

    public class DesktopElementRevisionLogInfoItem : BaseRevisionLogInfoItem
    {
    }
}
